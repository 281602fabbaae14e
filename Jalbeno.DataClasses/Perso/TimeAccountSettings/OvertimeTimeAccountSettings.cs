/*
 * Serializable settings of the overtime account: the period overtime is computed for (daily or
 * monthly), which values are printed, and a day switch.
 */
using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the overtime account.</summary>
    [Serializable]
    public class OvertimeTimeAccountSettings
    {
        public OvertimeTypes OvertimeType { get; set; }
        public bool PrintDailyValues { get; set; }
        public bool PrintWeeklyValues { get; set; }
        public bool OnlyDaysWithWorkingTime { get; set; }
    }
}
