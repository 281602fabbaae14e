using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Saturday minutes counted from FromMinutes up to ToMinutes; HasWorkedOnEveryDay, when set, requires (or excludes) work on each day of the week.</summary>
    [Serializable]
    public class SaturdayMinutesTimeAccountSettings
    {
        public int FromMinutes { get; set; }
        public int? ToMinutes { get; set; }
        public bool ExcludeNightBonusPeriod { get; set; }
        public bool? HasWorkedOnEveryDay { get; set; }
    }
}
