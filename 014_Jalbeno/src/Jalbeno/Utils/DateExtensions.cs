/*
 * Converts between DateOnly, Date, DatePeriod, DateOnlyPeriod and Zeitraum, and computes
 * week-of-year numbers. GetYearAndWeek builds on GetWeek and corrects the year when a week crosses
 * the year boundary.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Jalbeno.Data;
using Jalbeno.Framework.Tools;
using Date = Jalbeno.Framework.Tools.Date;

namespace Jalbeno.Utils
{
    public static class DateExtensions
    {
        public static Date GetDateOnly(this DateOnly date)
        {
            return new Date(date.Year,date.Month,date.Day);
        }
        public static DateOnly GetDate(this Date date)
        {
            return new DateOnly(date.Year, date.Month, date.Day);
        }
        public static DatePeriod DatePeriod(this DateOnlyPeriod period)
        {
            return new DatePeriod(period.Start.GetDateOnly(), period.End.GetDateOnly());
        }

        public static int GetWeek(this DateOnly date)
        {
            DateTime dt = new DateTime(date, default(TimeOnly));
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            DayOfWeek dayOfWeek = cal.GetDayOfWeek(dt);
            // Monday to Wednesday are moved three days ahead, so the week is judged by a later day
            // of the same week. For example, 2024-12-30, a Monday, becomes 2025-01-02 and yields
            // week 1.
            if (dayOfWeek == DayOfWeek.Monday || dayOfWeek == DayOfWeek.Tuesday || dayOfWeek == DayOfWeek.Wednesday)
            { 
                dt = dt.AddDays(3);
            }
            return cal.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }
        public static (int,int) GetYearAndWeek(this DateOnly date)
        {
            int week=date.GetWeek();
            // Week 1 in December belongs to the next year, and week 52 or 53 in January belongs to
            // the previous year; 2024-12-30 gives (2025, 1).
            if (week == 1)
                if (date.Month == 12)
                    return (date.Year+1,week);
            if (date.Month == 1) 
                if (week == 53 || week == 52) 
                    return (date.Year-1,week);
            return (date.Year,week);

        }
        #region Period
        /// <summary>
        /// Calculates a time period in TS-Framework <see cref="Zeitraum"/>
        /// </summary>
        /// <param name="period"></param>
        /// <returns></returns>
        public static Zeitraum DateTimePeriod(this DateOnlyPeriod period)
        {
            // Both bounds map to midnight, so End is the start of the last day. Written as
            // period.DateTimePeriod(), the struct's own instance method of that name is chosen
            // instead.
            return new Zeitraum(period.Start.ToDateTime(TimeOnly.MinValue), period.End.ToDateTime(TimeOnly.MinValue));
        }
        /// <summary>
        /// Calculates a time period <see cref="DateOnlyPeriod"/>
        /// </summary>
        /// <param name="period"></param>
        /// <returns></returns>
        public static DateOnlyPeriod DateOnlyPeriod(this DatePeriod period)
        {
            // The DateOnlyPeriod constructor throws ArgumentException if the start date is after
            // the end date.
            return new DateOnlyPeriod(period.Start.GetDate(),period.End.GetDate());
        }
        #endregion // Period
    }
}
