using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Free days in a week: shifts of the accounts AccountIds count as free.</summary>
    [Serializable]
    public class FreeDayInWeekSettings
    {
        public List<int> AccountIds { get; set; } = new List<int>();
        public bool IsWorkPensumDependent { get; set; }
    }
}
