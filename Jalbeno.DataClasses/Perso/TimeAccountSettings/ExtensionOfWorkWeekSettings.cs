using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>An extended work week: days worked after AfterWorkDays earn the bonus of the matching free-days rule.</summary>
    [Serializable]
    public class ExtensionOfWorkWeekSettings
    {
        public int AfterWorkDays { get; set; }
        public List<ExtensionOfWorkWeekDaysOff> Bonus { get; set; } = new List<ExtensionOfWorkWeekDaysOff>();

        /// <summary>The most days a rule looks at: its last bonus work day and the free days that must follow.</summary>
        public int GetNumberOfDays() => (Bonus ?? new List<ExtensionOfWorkWeekDaysOff>())
            .Select(d => (d.Bonus == null || d.Bonus.Count == 0 ? 0 : d.Bonus.Max(b => b.WorkDay)) + d.DaysOff).DefaultIfEmpty(0).Max();
    }
}
