/*
 * Maps a row of DutyRosterPeriods: a department's span of whole days with a status id, a comment
 * and an inactive flag. Period turns the two stored days into a continuous time span, and Status
 * looks the status up in the data cache by its id.
 */
using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>A period of a department's duty roster with its release state (table DutyRosterPeriods).</summary>
    [ts_Table("DutyRosterPeriodId", "DutyRosterPeriods", "DutyRosterPeriod")]
    public class ts_DataDutyRosterPeriod : ts_DataBase
    {
        public int DutyRosterPeriodId => Get<int>("DutyRosterPeriodId");
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public int DutyRosterPeriodStatusId { get => Get<int>("DutyRosterPeriodStatusId"); set => Set("DutyRosterPeriodStatusId", value); }
        /// <summary>
        /// The setters drop the time of day, so Start and End hold whole days and End counts as the
        /// last day included. When Start and End are the same day, Period runs from that day's
        /// midnight to one tick before the next midnight.
        /// </summary>
        public DateTime Start { get => Get<DateTime>("Start"); set => Set("Start", value.Date); }
        public DateTime End { get => Get<DateTime>("End"); set => Set("End", value.Date); }
        public string Comment { get => Get<string>("Comment"); set => Set("Comment", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        /// <summary>From the first day's start to the last day's end.</summary>
        public Zeitraum Period => new Zeitraum(Start.Date, End.Date.AddDays(1).AddTicks(-1));

        public ts_DataDutyRosterPeriodStatus Status
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>(DutyRosterPeriodStatusId);
            // Expects a status object. A null value throws when its id is read.
            set => DutyRosterPeriodStatusId = value.DutyRosterPeriodStatusId;
        }
    }
}
