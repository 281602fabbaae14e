/*
 * Reads role categories from the database, either all of them or the one with the given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRoleCategory_C : ts_DataBase_C<ts_DataRoleCategory>
    {
        public ts_DataRoleCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataRoleCategory_C(TsDBA connection, int roleCategoryId) : base(connection, roleCategoryId) { }
    }
}
