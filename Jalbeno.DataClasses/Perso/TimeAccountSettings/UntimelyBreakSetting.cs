using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A break rule: a shift starting in the start range earns Bonus unless a break of at least BreakDurationMinMinutes lies in the end range.</summary>
    [Serializable]
    public class UntimelyBreakSetting
    {
        public TimeRangeSettings StartWorkingTimeRangeSettings { get; set; }
        public TimeRangeSettings EndWorkingTimeRangeSettings { get; set; }
        public int BreakDurationMinMinutes { get; set; }
        public int Bonus { get; set; }
        public bool NoBonusIfEndOfWorkingDayIsInBreakDuration { get; set; }
    }
}
