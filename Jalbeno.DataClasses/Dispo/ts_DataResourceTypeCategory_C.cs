/*
 * Loads resource type category rows, either all of them or one by id. A resource type resolves its
 * category through this collection type.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceTypeCategory_C : ts_DataBase_C<ts_DataResourceTypeCategory>
    {
        public ts_DataResourceTypeCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceTypeCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
