/*
 * Collection of cast statuses, built from a connection alone or for one status id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCastStatus_C : ts_DataBase_C<ts_DataCastStatus>
    {
        public ts_DataCastStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataCastStatus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
