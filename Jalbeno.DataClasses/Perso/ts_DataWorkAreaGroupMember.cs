/*
 * Links a role type to a work area by their keys; the work area is looked up in the data cache on
 * each read.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A work area a role type belongs to (table WorkAreaGroupMembers).</summary>
    [ts_Table("WorkAreaGroupMemberId", "WorkAreaGroupMembers", "WorkAreaGroupMember")]
    public class ts_DataWorkAreaGroupMember : ts_DataBase
    {
        public int WorkAreaGroupMemberId => Get<int>("WorkAreaGroupMemberId");
        public int RoleTypeId { get => Get<int>("RoleTypeId"); set => Set("RoleTypeId", value); }
        public int WorkAreaId { get => Get<int>("WorkAreaId"); set => Set("WorkAreaId", value); }

        /// <summary>
        /// Follows WorkAreaId, since nothing is cached on the row itself.
        /// </summary>
        public ts_DataWorkArea WorkArea => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkArea_C, ts_DataWorkArea>(WorkAreaId);
    }
}
