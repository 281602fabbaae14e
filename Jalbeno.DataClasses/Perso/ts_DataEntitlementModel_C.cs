/*
 * Collection of entitlement models over a connection; the second constructor also hands the base
 * one model key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataEntitlementModel_C : ts_DataBase_C<ts_DataEntitlementModel>
    {
        public ts_DataEntitlementModel_C(TsDBA connection) : base(connection) { }
        public ts_DataEntitlementModel_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
