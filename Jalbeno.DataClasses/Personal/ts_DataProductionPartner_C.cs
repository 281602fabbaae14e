/*
 * Loads production partners: all of them, one by its key, or every row whose ProductionId matches
 * the given production's. The production type comes from the Dispo namespace.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataProductionPartner_C : ts_DataBase_C<ts_DataProductionPartner>
    {
        public ts_DataProductionPartner_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionPartner_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The partners of a production.</summary>
        public ts_DataProductionPartner_C(TsDBA connection, ts_DataProduction production) : base(connection, new ByColumn("ProductionId", production.ProductionId), null) { }
    }
}
