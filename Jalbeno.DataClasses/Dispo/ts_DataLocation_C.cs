/*
 * Typed collection of location rows; both constructors only forward the connection, and the id
 * when given, to the generic base collection.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataLocation_C : ts_DataBase_C<ts_DataLocation>
    {
        public ts_DataLocation_C(TsDBA connection) : base(connection) { }
        public ts_DataLocation_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
