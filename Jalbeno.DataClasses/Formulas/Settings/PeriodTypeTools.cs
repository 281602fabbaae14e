using System;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas.Settings
{
    /// <summary>Accounting periods of a fixed length that repeat from a fixed start month.</summary>
    public static class PeriodTypeTools
    {
        /// <summary>
        /// The period of <paramref name="monthCount"/> months, counted in cycles from <paramref name="startMonth"/>, that
        /// holds the month of the period's end: from its first month's start to the end of that month
        /// (<paramref name="isCurrentMonthEnd"/>) or of the cycle's last month. E.g. start month 1 and 3 months: May gives April to May (or June).
        /// </summary>
        public static Zeitraum GetFixStartPeriodForMonth(Zeitraum period, int startMonth, int monthCount, bool isMonthWeekPeriod, bool isCurrentMonthEnd)
        {
            var current = new YearMonth(period.End, isMonthWeekPeriod);
            var first = GetCycleStart(current, startMonth, monthCount);
            var last = isCurrentMonthEnd ? current : first.AddMonths(Math.Max(monthCount, 1) - 1);
            return new Zeitraum(first.GetFirstDate(isMonthWeekPeriod), last.GetLastDate(isMonthWeekPeriod));
        }

        /// <summary>
        /// The period of <paramref name="weekCount"/> whole weeks (Monday to Sunday), counted in cycles from the week
        /// holding the first day of <paramref name="startMonth"/>, that holds the week of <paramref name="sunday"/>.
        /// </summary>
        public static Zeitraum GetFixStartPeriodForWeek(DateTime sunday, int startMonth, int weekCount)
        {
            var weekStart = sunday.Date.GetFirstDayInWeek();
            var year = weekStart.Year;
            var cycleStart = new DateTime(year, Math.Clamp(startMonth, 1, 12), 1).GetFirstDayInWeek();
            if (cycleStart > weekStart)
                cycleStart = new DateTime(year - 1, Math.Clamp(startMonth, 1, 12), 1).GetFirstDayInWeek();
            var days = Math.Max(weekCount, 1) * 7;
            var start = cycleStart.AddDays((weekStart - cycleStart).Days / days * days);
            return new Zeitraum(start, start.AddDays(days - 1));
        }

        private static YearMonth GetCycleStart(YearMonth month, int startMonth, int monthCount)
        {
            var count = Math.Max(monthCount, 1);
            var offset = ((month.Year * 12 + month.Month - 1) - (Math.Clamp(startMonth, 1, 12) - 1)) % count;
            return month.AddMonths(-(offset < 0 ? offset + count : offset));
        }
    }
}
