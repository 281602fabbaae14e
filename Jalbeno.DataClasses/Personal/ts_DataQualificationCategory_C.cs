/*
 * Loads qualification categories from a connection, either every row or the one with the given
 * key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataQualificationCategory_C : ts_DataBase_C<ts_DataQualificationCategory>
    {
        public ts_DataQualificationCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataQualificationCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
