/*
 * Loads production resources, either all of them or those of one production.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Each row stands for one unit of a resource.
    /// </summary>
    public class ts_DataProductionResource_C : ts_DataBase_C<ts_DataProductionResource>
    {
        /// <summary>
        /// Holds all production resources.
        /// </summary>
        public ts_DataProductionResource_C(TsDBA connection) : base(connection) { }

        /// <summary>The resources of the production.</summary>
        public ts_DataProductionResource_C(TsDBA connection, ts_DataProduction production)
            : base(connection, new ColumnFilter("ProductionId", new object[] { production.ProductionId }), null) { }
    }
}
