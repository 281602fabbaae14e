using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>
    /// A counter of days or hours: days with a shift of the accounts (on the given weekdays; none: all), free days
    /// if CountFreeDays, or whole weekends only; credit accounts add WeeklyDebitValue each Monday.
    /// </summary>
    [Serializable]
    public class CountingDaysAndHoursSettings
    {
        public List<CountingAccount> Accounts { get; set; } = new List<CountingAccount>();
        public List<DayOfWeek> DaysOfWeek { get; set; } = new List<DayOfWeek>();
        public bool CountFreeDays { get; set; }
        public bool OnCompleteWeekend { get; set; }
        public double WeeklyDebitValue { get; set; }

        public IList<CountingAccount> GetAccountsRequiringWorkingTime() => (Accounts ?? new List<CountingAccount>()).Where(n => n.RequiresWorkingTime && n.Account != null).ToList();

        public IList<CountingAccount> GetAccountsNotRequiringWorkingTime() => (Accounts ?? new List<CountingAccount>()).Where(n => !n.RequiresWorkingTime && n.Account != null).ToList();
    }
}
