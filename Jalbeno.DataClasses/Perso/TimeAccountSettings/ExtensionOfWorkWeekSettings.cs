using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>An extended work week: days worked after AfterWorkDays earn the bonus of the matching free-days rule.</summary>
    [Serializable]
    public class ExtensionOfWorkWeekSettings
    {
        public int AfterWorkDays { get; set; }
        public List<ExtensionOfWorkWeekDaysOff> Bonus { get; set; } = new List<ExtensionOfWorkWeekDaysOff>();
    }
}
