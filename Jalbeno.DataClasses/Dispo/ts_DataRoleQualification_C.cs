/*
 * Reads role qualifications: all of them, or those whose RoleId column matches the given role.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRoleQualification_C : ts_DataBase_C<ts_DataRoleQualification>
    {
        public ts_DataRoleQualification_C(TsDBA connection) : base(connection) { }
        public ts_DataRoleQualification_C(TsDBA connection, ts_DataRole role) : base(connection, new ByColumn("RoleId", role.RoleId), null) { }
    }
}
