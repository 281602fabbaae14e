using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Bonus minutes worked inside BonusTime (a range of the day) while present in PresentTime, with minimum minutes per entry and per day.</summary>
    [Serializable]
    public class BonusTimeSettings
    {
        public TimeRangeSettings BonusTime { get; set; }
        public TimeRangeSettings PresentTime { get; set; }
        public int RequiredMinBonusMinutes { get; set; }
        public bool IsBelowRequiredMinBonusMinutes { get; set; }
        public int RequiredMinBonusMinutesPerDay { get; set; }
        public bool IsBelowRequiredMinBonusMinutesPerDay { get; set; }
        public bool GrantAlwaysIfShiftStartsInBonusTime { get; set; }
        public double PercentOfWorkingMinutes { get; set; }
        public bool WithStandByDuties { get; set; }
        /// <summary>The accounts whose shifts count (null or empty: all).</summary>
        public List<TimeAccountFilterRule> TimeAccountFilters { get; set; } = new List<TimeAccountFilterRule>();
    }
}
