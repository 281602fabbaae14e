/*
 * Loads role job steps through a connection, either by their key or as all the steps whose RoleId
 * column equals the given role's RoleId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Role
{
    public class ts_DataRoleJobStep_C : ts_DataBase_C<ts_DataRoleJobStep>
    {
        public ts_DataRoleJobStep_C(TsDBA connection, int roleJobStepId) : base(connection, roleJobStepId) { }
        /// <summary>The job steps of the role.</summary>
        public ts_DataRoleJobStep_C(TsDBA connection, ts_DataRole role) : base(connection, new ByColumn("RoleId", role.RoleId), null) { }
    }
}
