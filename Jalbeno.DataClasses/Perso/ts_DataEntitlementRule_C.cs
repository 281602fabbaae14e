/*
 * Collection of entitlement rules; the model constructor filters on EntitlementRuleModelId with
 * the model's key, as ts_DataEntitlementModel.Modell does to load its steps.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataEntitlementRule_C : ts_DataBase_C<ts_DataEntitlementRule>
    {
        public ts_DataEntitlementRule_C(TsDBA connection) : base(connection) { }
        public ts_DataEntitlementRule_C(TsDBA connection, ts_DataEntitlementModel model) : base(connection, new ByColumn("EntitlementRuleModelId", model.EntitlementRuleModelId), null) { }
    }
}
