using System;

namespace Jalbeno.DataClasses.TimeAccountSettings
{
    /// <summary>
    /// Work time in periods of MonthCount months starting in StartMonth: days with more than CountFromMinutes count,
    /// between MinCount and MaxCount days (0: no limit), the bonus from BonusFromMinutes on.
    /// </summary>
    [Serializable]
    public class WorkTimeInPeriodSettings
    {
        public int StartMonth { get; set; } = 1;
        public int MonthCount { get; set; } = 1;
        public int CountFromMinutes { get; set; }
        public int BonusFromMinutes { get; set; }
        public int MinCount { get; set; }
        public int MaxCount { get; set; }
    }
}
