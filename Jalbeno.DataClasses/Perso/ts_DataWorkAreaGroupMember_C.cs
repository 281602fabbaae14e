/*
 * Collection of work area group memberships read through a connection: either unfiltered, or only
 * the rows whose RoleTypeId column equals the given role type's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataWorkAreaGroupMember_C : ts_DataBase_C<ts_DataWorkAreaGroupMember>
    {
        public ts_DataWorkAreaGroupMember_C(TsDBA connection) : base(connection) { }
        /// <summary>The work area memberships of the role type.</summary>
        public ts_DataWorkAreaGroupMember_C(TsDBA connection, Dispo.ts_DataRoleType roleType) : base(connection, new ByColumn("RoleTypeId", roleType.RoleTypeId), null) { }
    }
}
