/*
 * Reads role type categories: all of them, or a single one by its id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRoleTypeCategory_C : ts_DataBase_C<ts_DataRoleTypeCategory>
    {
        public ts_DataRoleTypeCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataRoleTypeCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
