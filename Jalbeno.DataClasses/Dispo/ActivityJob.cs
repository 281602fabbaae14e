using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A job an activity needs: a role (JobRole) to be staffed for the activity's time, with the technical job already
    /// planned for it (ExistingJob, null until created) and the cast who staff it.
    /// </summary>
    public class ActivityJob
    {
        public ActivityJob(ts_DataActivity activity, ts_DataRole jobRole, ts_DataTechnicalJob existingJob)
        {
            Activity = activity;
            JobRole = jobRole;
            ExistingJob = existingJob;
        }

        public ts_DataActivity Activity { get; }
        public ts_DataRole JobRole { get; }
        public ts_DataTechnicalJob ExistingJob { get; private set; }
        /// <summary>The cast staffing the job; null when nobody is cast yet.</summary>
        public IList<ts_DataCast> TechnicalCast { get; set; }

        public ts_DataRoleType RoleType => ExistingJob != null ? ExistingJob.RoleType : JobRole.RoleType;
        public Zeitraum Period => Activity.Period;
        public DateTime Start => Period.Start;
        public DateTime End => Period.End;
        /// <summary>How many persons the job needs (the role's person count, at least one).</summary>
        public int PersonCount => Math.Max((int)JobRole.PersonCount, 1);
        /// <summary>Whether the job's time includes journey times (the activity type plans journey timetables).</summary>
        public bool ContainsJourneyTimes => Activity.ActivityType?.GetValue("UseJourneyTimetable") as bool? == true;
        /// <summary>Enough non-cancelled cast staff the job.</summary>
        public bool IsSolved => (TechnicalCast?.Count(c => !c.IsCanceled) ?? 0) >= PersonCount;

        public string GetNameOrWorkAreaName() => !string.IsNullOrEmpty(JobRole?.Name) ? JobRole.Name : RoleType?.Name;

        /// <summary>The planned technical job; a new one for the activity and role when none exists yet.</summary>
        public ts_DataTechnicalJob GetOrCreate()
        {
            if (ExistingJob == null)
            {
                ExistingJob = ts_evt.DataCache.GetDataNew<ts_DataTechnicalJob_C, ts_DataTechnicalJob>();
                ExistingJob.ActivityId = Activity.ActivityId;
                ExistingJob.RoleId = JobRole.RoleId;
                ExistingJob.RoleTypeId = JobRole.RoleTypeId;
            }
            return ExistingJob;
        }
    }
}
