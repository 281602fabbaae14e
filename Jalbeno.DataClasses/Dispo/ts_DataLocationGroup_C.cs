/*
 * Typed collection of location group rows; its constructors hand the connection, and an id when
 * given, straight to the generic base.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataLocationGroup_C : ts_DataBase_C<ts_DataLocationGroup>
    {
        public ts_DataLocationGroup_C(TsDBA connection) : base(connection) { }
        public ts_DataLocationGroup_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
