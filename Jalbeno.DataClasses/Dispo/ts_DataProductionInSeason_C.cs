/*
 * Loads production-in-season entries: all of them, one by key, those of one production, or those
 * of a set of seasons.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Each row links a production to a season.
    /// </summary>
    public class ts_DataProductionInSeason_C : ts_DataBase_C<ts_DataProductionInSeason>
    {
        /// <summary>
        /// Holds all entries.
        /// </summary>
        public ts_DataProductionInSeason_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// Holds the single entry with this key.
        /// </summary>
        public ts_DataProductionInSeason_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The seasons the production is played in.</summary>
        public ts_DataProductionInSeason_C(TsDBA connection, ts_DataProduction production) : base(connection, new ProductionFilter(production.ProductionId), null) { }

        /// <summary>The entries of the productions played in the seasons.</summary>
        public ts_DataProductionInSeason_C(TsDBA connection, System.Collections.Generic.IEnumerable<ts_DataSeason> seasons)
            : base(connection, new ColumnFilter("SeasonId", System.Linq.Enumerable.Cast<object>(System.Linq.Enumerable.Select(seasons, n => n.SeasonId))), null) { }

        /// <summary>
        /// Restricts the query to one production without setting an order, so the rows come in
        /// whatever order the query gives.
        /// </summary>
        private sealed class ProductionFilter : ts_DataFilter
        {
            /// <summary>
            /// The key is fixed when the filter is built and used on each Apply.
            /// </summary>
            private readonly int m_productionId;
            public ProductionFilter(int productionId) { m_productionId = productionId; }
            /// <summary>
            /// An equality condition on ProductionId adds nothing else to the query.
            /// </summary>
            protected internal override void Apply(ts_Query query) => query.Equal("ProductionId", m_productionId);
        }
    }
}
