using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The settings of a plan with a row block per day (master plan, calendar): the day's time slots, the
    /// grouping and paging, the activity filters (tree node names) and highlighting.
    /// </summary>
    public class DayBasedActivityPlanSettings : ts_DataActivityBasedPlanBase.ActivityBasedPlanSettings
    {
        public List<MasterPlanTimes> Times { get; set; } = new List<MasterPlanTimes>();
        public MasterplanGrouping Grouping { get; set; }
        public int GroupsPerPage { get; set; }
        public bool NewPagePerGroup { get; set; }
        public string GroupHeaderFormat { get; set; }
        public bool GroupHeaderInTable { get; set; }
        public bool DailyRowsByStartTime { get; set; }
        public int MinActivityHeight { get; set; }
        public List<string> ActivityTypeNames { get; set; } = new List<string>();
        public List<string> ActivityTypeNodes { get; set; } = new List<string>();
        public List<string> NotLinkedActivityTypeNodes { get; set; } = new List<string>();
        public bool WithProductionFilter { get; set; }
        public bool OnlyProductionPeriod { get; set; }
        public bool OnlyProductionRows { get; set; }
        public bool HighlightSundays { get; set; }
    }
}
