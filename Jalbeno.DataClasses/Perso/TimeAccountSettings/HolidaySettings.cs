/*
 * Serializable settings of the holiday-work account: the midnight bounds of a holiday, paying out,
 * and the time rules for each holiday.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the holiday-work account.</summary>
    [Serializable]
    public class HolidaySettings
    {
        public bool HolidayStartsOnMidnight { get; set; }
        public bool HolidayEndsOnMidnight { get; set; }
        /// <summary>
        /// Null means not set, which is kept apart from an explicit false.
        /// </summary>
        public bool? PaidOut { get; set; }
        public List<HolidayTimeSetting> HolidayTimesettings { get; set; } = new List<HolidayTimeSetting>();
    }
}
