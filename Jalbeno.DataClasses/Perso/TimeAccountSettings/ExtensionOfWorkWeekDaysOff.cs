using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The bonuses that apply when DaysOff free days follow.</summary>
    [Serializable]
    public class ExtensionOfWorkWeekDaysOff
    {
        public int DaysOff { get; set; }
        public List<BonusOfDayExtensionOfWorkWeek> Bonus { get; set; } = new List<BonusOfDayExtensionOfWorkWeek>();
    }
}
