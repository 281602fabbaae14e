using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A bonus for shifts starting in the range BonusRangeStart to BonusRangeEnd (times of day).</summary>
    [Serializable]
    public class BonusByShiftStartSettings
    {
        public TimeSpan BonusRangeStart { get; set; }
        public TimeSpan BonusRangeEnd { get; set; }
    }
}
