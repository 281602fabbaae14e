using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Dates of a production's course: its rehearsals ahead of the premiere.</summary>
    public static class ProductionDates
    {
        /// <summary>
        /// The period widened for the pre-rehearsals: when the production's premiere lies in the period and its first
        /// rehearsal (an internal rehearsal, canceled ones left out) before the period's start, the period starts on
        /// that rehearsal's day; else the period as given.
        /// </summary>
        public static DatePeriod ExpandPreRehearsalsSeason(DatePeriod period, ts_DataProduction production)
        {
            var activities = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter { Production = production })
                .Where(n => !n.IsCanceled).ToList();
            var premiere = activities.FirstOrDefault(n => n.ActivityType?.IsPremiere == true);
            if (premiere == null || !period.ContainsDate(premiere.Date))
                return period;
            var firstRehearsal = activities.Where(n => n.ActivityType?.IsInternalRehearsal == true).Select(n => n.Date2).DefaultIfEmpty(period.Start).Min();
            return firstRehearsal < period.Start ? new DatePeriod(firstRehearsal, period.End) : period;
        }
    }
}
