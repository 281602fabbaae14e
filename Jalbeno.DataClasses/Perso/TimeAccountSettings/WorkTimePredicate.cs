using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>
    /// A window of working time that a formula counts: the time of day from FromMinute to UntilMinute (minutes after
    /// midnight; an end at or before the start runs into the next day), on the weekdays listed (none: every day), on
    /// holidays only or never (OnHoliday; null: either), and only when the next day is (not) worked (WorkedOnNextDay).
    /// </summary>
    [Serializable]
    public class WorkTimePredicate
    {
        public int FromMinute { get; set; }
        public int UntilMinute { get; set; }
        public List<DayOfWeek> Weekdays { get; set; } = new List<DayOfWeek>();
        public bool? OnHoliday { get; set; }
        public bool? WorkedOnNextDay { get; set; }

        public bool IsHolidayCheckRequired => OnHoliday.HasValue;

        /// <summary>Whether the day is one the predicate counts by its holiday condition.</summary>
        public bool MatchesHolidayPredicates(DateTime date, IHolidayRepository holidayRepository)
            => !OnHoliday.HasValue || holidayRepository.IsHoliday(date.Date) == OnHoliday.Value;

        /// <summary>Whether the next day's entry (null: none) is worked as the predicate asks.</summary>
        public bool MatchesWorkedOnNextDayPredicate(IDataDienstplanEintrag nextDayEntry)
            => !WorkedOnNextDay.HasValue || (nextDayEntry != null && nextDayEntry.GetWorkShifts().Any(n => n.WorkingMinutes > 0)) == WorkedOnNextDay.Value;

        /// <summary>The minutes of the period inside the predicate's windows (the windows of the days it touches).</summary>
        public int GetMinutes(Zeitraum period)
        {
            if (period.IsEmpty)
                return 0;
            var minutes = 0;
            for (var day = period.Start.Date.AddDays(-1); day <= period.End.Date; day = day.AddDays(1))
            {
                if (Weekdays != null && Weekdays.Count > 0 && !Weekdays.Contains(day.DayOfWeek))
                    continue;
                var start = day.AddMinutes(FromMinute);
                var end = day.AddMinutes(UntilMinute <= FromMinute ? UntilMinute + 24 * 60 : UntilMinute);
                var from = start > period.Start ? start : period.Start;
                var until = end < period.End ? end : period.End;
                if (until > from)
                    minutes += (int)(until - from).TotalMinutes;
            }
            return minutes;
        }

        public double GetHours(Zeitraum period) => GetMinutes(period) / 60.0;
    }
}
