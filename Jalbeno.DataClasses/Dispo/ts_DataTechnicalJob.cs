using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A technical job planned for an activity: a role of a role type (table TechnicalJobs).</summary>
    [ts_Table("TechnicalJobId", "TechnicalJobs", "TechnicalJob")]
    public class ts_DataTechnicalJob : ts_DataBase, Interfaces.ITaskInformation
    {
        public int TechnicalJobId => Get<int>("TechnicalJobId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int RoleTypeId { get => Get<int>("RoleTypeId"); set => Set("RoleTypeId", value); }
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }

        public ts_DataActivity Activity => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivity_C, ts_DataActivity>(ActivityId);
        public ts_DataRoleType RoleType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(RoleTypeId);
        public ts_DataRole Role => ts_evt.DataCache.GetLoadedRow<ts_DataRole_C, ts_DataRole>(Connection, RoleId);

        /// <summary>The job's order: its role's.</summary>
        public int Pos => Role?.Pos ?? 0;
        /// <summary>The job lasts its activity: minutes from start to end.</summary>
        public int IntendedDuration => Activity == null ? 0 : (int)Activity.Period.GetTimeSpan().TotalMinutes;
        /// <summary>The job's times: its activity's.</summary>
        public Jalbeno.Framework.Tools.Zeitraum Period => Activity.Period;
        /// <summary>The name of the job's role.</summary>
        public string Name => Role?.Name;
        /// <summary>A job is staffed by one person.</summary>
        public int PersonCount => 1;
        /// <summary>A job has no mark after its count.</summary>
        public string SpecialName => string.Empty;
        public string GetNameOrWorkAreaShortName() => !string.IsNullOrEmpty(Name) ? Name : RoleType?.ShortName;

        private System.Collections.Generic.IList<ts_DataCast> m_cast;
        /// <summary>The casts staffing the job, read on first use; new casts are added to this list.</summary>
        public System.Collections.Generic.IList<ts_DataCast> Cast => m_cast ??= IsNew ? new System.Collections.Generic.List<ts_DataCast>()
            : System.Linq.Enumerable.ToList(new ts_DataCast_C(Connection ?? ts_evt.aktConnection, this));
    }
}
