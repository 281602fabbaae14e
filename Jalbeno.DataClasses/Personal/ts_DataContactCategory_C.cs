/*
 * Typed list class for ts_DataContactCategory rows; both constructors only hand the connection,
 * and the id, to ts_DataBase_C.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContactCategory_C : ts_DataBase_C<ts_DataContactCategory>
    {
        public ts_DataContactCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataContactCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
