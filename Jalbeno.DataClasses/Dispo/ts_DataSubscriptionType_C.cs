/*
 * Typed collection of subscription types. Both constructors only pass the connection, and the id
 * where one is given, on to the base collection.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSubscriptionType_C : ts_DataBase_C<ts_DataSubscriptionType>
    {
        public ts_DataSubscriptionType_C(TsDBA connection) : base(connection) { }
        public ts_DataSubscriptionType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
