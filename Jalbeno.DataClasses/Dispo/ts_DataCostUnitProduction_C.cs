/*
 * Collection of production links, read either for one cost unit through a private filter or for
 * one production by its ProductionId column.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The production links of a cost unit.</summary>
    public class ts_DataCostUnitProduction_C : ts_DataBase_C<ts_DataCostUnitProduction>
    {
        /// <summary>
        /// The id is read at once, so costUnit must not be null.
        /// </summary>
        public ts_DataCostUnitProduction_C(TsDBA connection, ts_DataCostUnit costUnit)
            : base(connection, new CostUnitFilter(costUnit.CostUnitId), null) { }

        /// <summary>
        /// When applied, adds an equality condition on CostUnitId to the query, using the id given
        /// at construction.
        /// </summary>
        private sealed class CostUnitFilter : ts_DataFilter
        {
            private readonly int m_costUnitId;
            public CostUnitFilter(int costUnitId) { m_costUnitId = costUnitId; }
            protected internal override void Apply(ts_Query query) => query.Equal("CostUnitId", m_costUnitId);
        }
        /// <summary>The cost units the production is booked on.</summary>
        public ts_DataCostUnitProduction_C(TsDBA connection, ts_DataProduction production) : base(connection, new ByColumn("ProductionId", production.ProductionId), null) { }
    }
}
