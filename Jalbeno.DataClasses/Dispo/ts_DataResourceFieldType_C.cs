/*
 * Loads resource field type rows, either all of them for a connection or the one row with the
 * given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceFieldType_C : ts_DataBase_C<ts_DataResourceFieldType>
    {
        public ts_DataResourceFieldType_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceFieldType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
