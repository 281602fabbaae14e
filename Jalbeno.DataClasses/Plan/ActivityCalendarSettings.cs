using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The settings of an activity calendar: those of a master plan, with its day layout and headers.</summary>
    public class ActivityCalendarSettings : MasterPlanSettings
    {
        public bool DisplayDaysHorizontal { get; set; }
        public bool StartWithFirstDayOfWeek { get; set; }
        public bool NoHeaderBoarder { get; set; }
        /// <summary>The header lines above the calendar.</summary>
        public List<GroupHeader> GroupHEader { get; set; } = new List<GroupHeader>();
    }
}
