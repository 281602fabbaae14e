using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Bonuses for missing or untimely breaks; MaxTotalBonus (when above 0) caps a day's bonus.</summary>
    [Serializable]
    public class UntimelyBreakSettings
    {
        public int WorkTimeWithoutBreak { get; set; }
        public TimeSpan NoBreakStartTimeBefore { get; set; }
        public int BonusForNoBreak { get; set; }
        public int UntimelyBreakDurationMinMinutes { get; set; }
        public int UntimelyBreakDurationMaxMinutes { get; set; }
        public int BonusForUntimelyBreakDuration { get; set; }
        public TimeRangeSettings NightRange { get; set; }
        public int BonusNightWork { get; set; }
        public int MaxTotalBonus { get; set; }
        public List<UntimelyBreakSetting> UntimelyBreaks { get; set; } = new List<UntimelyBreakSetting>();

        /// <summary>True when no bonus is set, so nothing can be earned.</summary>
        [XmlIgnore]
        public bool IsEmpty => BonusForNoBreak == 0 && BonusForUntimelyBreakDuration == 0 && BonusNightWork == 0 && (UntimelyBreaks == null || UntimelyBreaks.Count == 0);
    }
}
