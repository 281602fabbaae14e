/*
 * Typed collection of production cost rows, loaded either without a filter or restricted by a
 * ByColumn filter on ProductionId or ContractEngagementId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProductionCosts_C : ts_DataBase_C<ts_DataProductionCosts>
    {
        public ts_DataProductionCosts_C(TsDBA connection) : base(connection) { }
        /// <summary>The costs of the production.</summary>
        public ts_DataProductionCosts_C(TsDBA connection, ts_DataProduction production) : base(connection, new ByColumn("ProductionId", production.ProductionId), null) { }

        /// <summary>
        /// Picks rows whose ContractEngagementId equals the engagement's; a null engagement throws
        /// before the base constructor runs.
        /// </summary>
        public ts_DataProductionCosts_C(TsDBA connection, Jalbeno.DataClasses.Personal.ts_DataContractEngagement engagement) : base(connection, new ByColumn("ContractEngagementId", engagement.ContractEngagementId), null) { }
    }
}
