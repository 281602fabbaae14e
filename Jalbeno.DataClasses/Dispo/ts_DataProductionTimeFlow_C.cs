using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The time flow entries of a production, in order of their position.</summary>
    public class ts_DataProductionTimeFlow_C : ts_DataBase_C<ts_DataProductionTimeFlow>
    {
        public ts_DataProductionTimeFlow_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataProductionTimeFlow_C(TsDBA connection, ts_DataProduction production) : base(connection, new ProductionFilter(production.ProductionId), null) { }

        private sealed class ProductionFilter : ts_DataFilter
        {
            private readonly int m_productionId;
            public ProductionFilter(int productionId) { m_productionId = productionId; }
            protected internal override void Apply(ts_Query query)
            {
                query.Equal("ProductionId", m_productionId);
                // The schema of the EF model keeps no Position column; then the entries come in the order they were made.
                query.OrderBy = query.Connection.FindColumn(query.Table, "Position") is { } position ? TsDBA.Quote(position) : query.C("ProductionTimeFlowId");
            }
        }
    }
}
