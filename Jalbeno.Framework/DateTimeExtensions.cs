using System;
using System.Globalization;
using Jalbeno.Framework.Tools;

namespace Jalbeno
{
    /// <summary>
    /// Calendar helpers on DateTime. Weeks run Monday to Sunday and are numbered after ISO 8601 ("KW").
    /// In the namespace Jalbeno so that every part sees them: their callers name no single namespace.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>The date, or the given weekday if the date falls on it, else the next one.</summary>
        public static DateTime GetNextWeekday(this DateTime date, DayOfWeek dayOfWeek) => date.AddDays(((int)dayOfWeek - (int)date.DayOfWeek + 7) % 7);

        /// <summary>The date, or the given weekday if the date falls on it, else the last one before.</summary>
        public static DateTime GetLastWeekday(this DateTime date, DayOfWeek dayOfWeek) => date.AddDays(-(((int)date.DayOfWeek - (int)dayOfWeek + 7) % 7));

        public static Date GetNextWeekday(this Date date, DayOfWeek dayOfWeek) => Date.FromDateTime(date.ToDateTime().GetNextWeekday(dayOfWeek));

        public static Date GetLastWeekday(this Date date, DayOfWeek dayOfWeek) => Date.FromDateTime(date.ToDateTime().GetLastWeekday(dayOfWeek));

        /// <summary>The time of day written with the .NET format (e.g. "HH:mm").</summary>
        public static string TimeFormat(this DateTime dateTime, string format) => dateTime.ToString(string.IsNullOrEmpty(format) ? "t" : format, CultureInfo.CurrentCulture);

        public static string TimeFormat(this DateTime dateTime, ts_TimeFormat format) => ts_DateTime.TimeFormat(dateTime, format);

        public static DateTime GetFirstDayInWeek(this DateTime date) => date.Date.GetLastWeekday(DayOfWeek.Monday);
        public static DateTime GetLastDayInWeek(this DateTime date) => date.Date.GetNextWeekday(DayOfWeek.Sunday);
        public static DateTime GetFirstDayInMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1);
        public static DateTime GetLastDayInMonth(this DateTime date) => new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        public static DateTime GetLastSundayInMonth(this DateTime date) => date.GetLastDayInMonth().GetLastWeekday(DayOfWeek.Sunday);

        /// <summary>ISO calendar week ("KW") of the date.</summary>
        public static int GetKWfromDate(this DateTime date) => ISOWeek.GetWeekOfYear(date);

        /// <summary>The year the ISO calendar week of the date belongs to (30.12.2024 gives 2025).</summary>
        public static int GetYearFromDateByKW(this DateTime date) => ISOWeek.GetYear(date);

        /// <summary>"yyyy/ww" of the ISO calendar week, e.g. "2025/01".</summary>
        public static string GetYearAndKWFromDate(this DateTime date) => $"{ISOWeek.GetYear(date)}/{ISOWeek.GetWeekOfYear(date):00}";

        public static YearMonth GetYearMonth(this DateTime date) => new YearMonth(date);
        public static YearWeek GetYearWeek(this DateTime date) => new YearWeek(date);

        /// <summary>Whether the value is unset (DateTime.MinValue, the default).</summary>
        public static bool IsEmpty(this DateTime dateTime) => dateTime == DateTime.MinValue;

        /// <summary>The time of day on the base date (ts_DateTime.BaseDatePeriod.Start), as times without a date are kept.</summary>
        public static DateTime Time(this DateTime dateTime) => ts_DateTime.BaseDatePeriod.Start + dateTime.TimeOfDay;

        /// <summary>The date with the time of day of <paramref name="time"/>.</summary>
        public static DateTime AddTime(this DateTime date, DateTime time) => date.Date + time.TimeOfDay;
        public static DateTime AddTime(this DateTime date, TimeSpan time) => date.Date + time;

        public static string GetMonthName(this DateTime date, bool abbreviated = false) =>
            abbreviated ? CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(date.Month) : CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(date.Month);
    }
}
