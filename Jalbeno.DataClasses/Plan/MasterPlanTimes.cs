using System;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A time slot (row) of a master plan day: from TimeStart to TimeEnd, each read as its time type says.</summary>
    public class MasterPlanTimes
    {
        /// <summary>The start time (on the base date).</summary>
        public DateTime TimeStart { get; set; }
        public MasterPlanTimeType TimeTypeStart { get; set; }
        /// <summary>The end time (on the base date).</summary>
        public DateTime TimeEnd { get; set; }
        public MasterPlanTimeType TimeTypeEnd { get; set; }
        public double MinRowHeight { get; set; }
        public VAlign VerticalAlignment { get; set; }
    }
}
