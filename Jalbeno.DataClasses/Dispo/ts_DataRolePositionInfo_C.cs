/*
 * Reads role position infos: all of them, one by id, or every row whose RoleId matches a role,
 * which ts_DataRole reads for its PositionInfos.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRolePositionInfo_C : ts_DataBase_C<ts_DataRolePositionInfo>
    {
        public ts_DataRolePositionInfo_C(TsDBA connection) : base(connection) { }
        public ts_DataRolePositionInfo_C(TsDBA connection, int rolePositionInfoId) : base(connection, rolePositionInfoId) { }
        /// <summary>The position infos of the role.</summary>
        public ts_DataRolePositionInfo_C(TsDBA connection, ts_DataRole role) : base(connection, new ByColumn("RoleId", role.RoleId), null) { }
    }
}
