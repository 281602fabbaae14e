/*
 * Typed collection of role qualifications. The role constructor hands the base a ByColumn filter
 * on WorkVersionRoleId; ts_DataWorkVersionRole.Qualifications loads its rows this way.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataWorkVersionRoleQualification_C : ts_DataBase_C<ts_DataWorkVersionRoleQualification>
    {
        public ts_DataWorkVersionRoleQualification_C(TsDBA connection) : base(connection) { }
        public ts_DataWorkVersionRoleQualification_C(TsDBA connection, ts_DataWorkVersionRole role) : base(connection, new ByColumn("WorkVersionRoleId", role.WorkVersionRoleId), null) { }
    }
}
