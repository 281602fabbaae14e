/*
 * Loads allocation group rows through the generic base loader, given a connection alone or a
 * connection and an id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataAllocationGroup_C : ts_DataBase_C<ts_DataAllocationGroup>
    {
        public ts_DataAllocationGroup_C(TsDBA connection) : base(connection) { }
        public ts_DataAllocationGroup_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
