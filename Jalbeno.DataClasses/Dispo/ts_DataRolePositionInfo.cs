using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Set-up and clean-up times of one cast position (GroupPosition) of a role, and the roles that make it up
    /// (table RolePositionInfo).
    /// </summary>
    [ts_Table("RolePositionInfoId", "RolePositionInfo", "RolePositionInfos")]
    public class ts_DataRolePositionInfo : ts_DataBase
    {
        public int RolePositionInfoId => Get<int>("RolePositionInfoId");
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int RolePos { get => Get<int>("RolePos"); set => Set("RolePos", value); }
        public int GroupPosition { get => Get<int>("GroupPosition"); set => Set("GroupPosition", value); }
        /// <summary>Minutes before the start the preparation (make-up, ...) begins.</summary>
        public int? PreparationStartOffsetMinutes { get => Get<int?>("PreparationStartOffsetMinutes"); set => Set("PreparationStartOffsetMinutes", value); }
        public int? PreparationDurationMinutes { get => Get<int?>("PreparationDurationMinutes"); set => Set("PreparationDurationMinutes", value); }
        public int? PreparationStartBeforeMinutes { get => Get<int?>("PreparationStartBeforeMinutes"); set => Set("PreparationStartBeforeMinutes", value); }
        /// <summary>Minutes after the end the clean-up takes.</summary>
        public int? CleanUpMinutes { get => Get<int?>("CleanUpMinutes"); set => Set("CleanUpMinutes", value); }
        public int? RoleMakeupArtistId { get => Get<int?>("RoleMakeupArtistId"); set => Set("RoleMakeupArtistId", value); }
        public int? RoleHairStylistId { get => Get<int?>("RoleHairStylistId"); set => Set("RoleHairStylistId", value); }
        public string Notes { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataRole Role => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleId);
        /// <summary>The make-up role that prepares this position.</summary>
        public ts_DataRole RoleMakeUpArtist => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleMakeupArtistId);
        public ts_DataRole RoleHairStylist => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleHairStylistId);
    }
}
