using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Sunday minutes counted from FromMinutes up to ToMinutes, optionally with the Sunday part of Saturday entries and the Monday part of Sunday entries up to MaxTimeOnMonday.</summary>
    [Serializable]
    public class SundayMinutesTimeAccountSettings
    {
        public int FromMinutes { get; set; }
        public int? ToMinutes { get; set; }
        public bool ExcludeNightBonusPeriod { get; set; }
        public bool? HasWorkedOnEveryDay { get; set; }
        public bool IncludeSundayMinutesOfSaturdayEntries { get; set; }
        public bool IncludeMondayMinutesOfSundayEntries { get; set; }
        public TimeSpan? MaxTimeOnMonday { get; set; }
    }
}
