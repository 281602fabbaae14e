/*
 * A typed list of SubscriptionGroups rows, built through the base list constructors; one
 * constructor takes a single group id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSubscriptionGroup_C : ts_DataBase_C<ts_DataSubscriptionGroup>
    {
        public ts_DataSubscriptionGroup_C(TsDBA connection) : base(connection) { }
        public ts_DataSubscriptionGroup_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
