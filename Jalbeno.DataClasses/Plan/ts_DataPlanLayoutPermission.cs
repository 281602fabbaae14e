using System;
using Jalbeno.DataClasses.Production;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// Who may use a plan layout over which period, and whether it is published (table PlanPermissionSettings).
    /// </summary>
    [ts_Table("PlanPermissionSettingId", "PlanPermissionSettings", "PlanPermissionSetting")]
    public class ts_DataPlanLayoutPermission : ts_DataBase
    {
        public int PlanPermissionSettingId => Get<int>("PlanPermissionSettingId");
        public int PlanLayoutId { get => Get<int>("PlanLayoutId"); set => Set("PlanLayoutId", value); }
        public int? UserId { get => Get<int?>("UserId"); set => Set("UserId", value); }
        public SharingStatus PublishInWeb { get => Get<SharingStatus>("PublishInWeb"); set => Set("PublishInWeb", value); }
        public DateTime Start { get => Get<DateTime?>("StartDate") ?? DateTime.MinValue; set => Set("StartDate", value); }
        public DateTime End { get => Get<DateTime?>("EndDate") ?? DateTime.MaxValue; set => Set("EndDate", value); }
        /// <summary>Changes from this date on are shown to the users (none when not set).</summary>
        public DateTime? ShowHistorySince { get => Get<DateTime?>("ShowHistorySince"); set => Set("ShowHistorySince", value); }
        /// <summary>The user group the permission is for.</summary>
        public Security.ts_DataUser User
        {
            get => UserId == null ? null : Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Security.ts_DataUser_C, Security.ts_DataUser>(UserId.Value);
            set => UserId = value?.UserID;
        }

        /// <summary>The layout, when the caller has loaded it.</summary>
        public ts_DataPlanLayout Plan { get; set; }
    }
}
