/*
 * Loads role job step categories through a connection: either all of them, or only the one with
 * categoryId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Role
{
    public class ts_DataRoleJobStepCategory_C : ts_DataBase_C<ts_DataRoleJobStepCategory>
    {
        public ts_DataRoleJobStepCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataRoleJobStepCategory_C(TsDBA connection, int categoryId) : base(connection, categoryId) { }
    }
}
