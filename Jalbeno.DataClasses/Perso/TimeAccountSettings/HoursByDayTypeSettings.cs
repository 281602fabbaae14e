using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The settings of the hours-by-day-type formula: its rules, and whether a day counts its minutes or once.</summary>
    [Serializable]
    public class HoursByDayTypeSettings
    {
        public bool InMinutes { get; set; }
        public List<HoursByDayTypeSetting> HoursByDayTypeSettingList { get; set; } = new List<HoursByDayTypeSetting>();
    }
}
