using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Date and time helpers. Weeks run Monday to Sunday and are numbered after ISO 8601 ("KW").
    /// Times of day without a date lie on BaseDatePeriod.Start.
    /// </summary>
    public static class ts_DateTime
    {
        public const string DefaultStartTimeEndTimeSeparator = "-";
        public const string DefaultEndTimeOnlyPrefix = "-";

        /// <summary>The unbounded period: DateTime.MinValue to DateTime.MaxValue.</summary>
        public static Zeitraum BaseDatePeriod => new Zeitraum(DateTime.MinValue, DateTime.MaxValue);

        /// <summary>A time of day on the base date.</summary>
        public static DateTime GetTime(int hour, int minute) => BaseDatePeriod.Start.AddHours(hour).AddMinutes(minute);

        /// <summary>The date of a number written yyyymmdd (20240307 is 7 March 2024).</summary>
        public static DateTime ConvertIntToDate(int value) => new DateTime(value / 10000, value / 100 % 100, value % 100);

        public static DateTime? Max(DateTime? a, DateTime? b) => a == null ? b : b == null ? a : a > b ? a : b;
        public static DateTime? Min(DateTime? a, DateTime? b) => a == null ? b : b == null ? a : a < b ? a : b;

        /// <summary>Full years from <paramref name="birthDate"/> to <paramref name="asOfDate"/>.</summary>
        public static int CalculateAge(DateTime birthDate, DateTime asOfDate)
        {
            int age = asOfDate.Year - birthDate.Year;
            if (asOfDate.Date < birthDate.Date.AddYears(age))
                age--;
            return age;
        }

        public static int GetKWCount(int year) => ISOWeek.GetWeeksInYear(year);

        public static DateTime GetFirstDayOfWeek(DateTime date) => date.GetFirstDayInWeek();

        /// <summary>The .NET date format as an Excel number format pattern (tt becomes AM/PM).</summary>
        public static string GetPattern(string dotNetFormat)
        {
            if (string.IsNullOrEmpty(dotNetFormat) || dotNetFormat.Length == 1)
                dotNetFormat = dotNetFormat switch
                {
                    "t" => CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern,
                    "T" => CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                    "g" => CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern,
                    "D" => CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern,
                    _ => CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                };
            return dotNetFormat.Replace("tt", "AM/PM");
        }

        public static string TimeFormat(DateTime time, ts_TimeFormat format) => format switch
        {
            ts_TimeFormat.HHMM => time.ToString("HHmm", CultureInfo.InvariantCulture),
            ts_TimeFormat.LongTime => time.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
            ts_TimeFormat.Minutes => ((int)time.TimeOfDay.TotalMinutes).ToString(CultureInfo.InvariantCulture),
            _ => time.ToString("HH:mm", CultureInfo.InvariantCulture),
        };

        private static readonly Regex s_timeRange = new Regex(@"^\s*(\d{1,2})[:.]?(\d{2})\s*-\s*(\d{1,2})[:.]?(\d{2})\s*$");

        /// <summary>"HH:mm-HH:mm" as times of day; an end not after the start lies on the next day. Null if not a time range.</summary>
        public static Tuple<TimeSpan, TimeSpan> ParseTimeRange(string text)
        {
            var match = s_timeRange.Match(text ?? string.Empty);
            if (!match.Success)
                return null;
            int h1 = int.Parse(match.Groups[1].Value), m1 = int.Parse(match.Groups[2].Value);
            int h2 = int.Parse(match.Groups[3].Value), m2 = int.Parse(match.Groups[4].Value);
            if (h1 > 24 || h2 > 24 || m1 > 59 || m2 > 59)
                return null;
            var start = new TimeSpan(h1, m1, 0);
            var end = new TimeSpan(h2, m2, 0);
            if (end <= start)
                end = end.Add(TimeSpan.FromDays(1));
            return Tuple.Create(start, end);
        }

        /// <summary>"HH:mm-HH:mm" as a period on the base date; null if not a time range.</summary>
        public static Zeitraum? GetTimes(string text)
        {
            var range = ParseTimeRange(text);
            return range == null ? (Zeitraum?)null : new Zeitraum(BaseDatePeriod.Start, range.Item1, range.Item2);
        }

        /// <summary>
        /// The times of an appointment on <paramref name="referenceDate"/>: nothing, the start, or start and end
        /// ("HH:mm-HH:mm"); a side that lies on another day than the reference date is left out.
        /// </summary>
        public static string GetTimes(IAppointment appointment, ShowTimes showTimes, DateTime referenceDate)
        {
            if (appointment == null || showTimes == ShowTimes.Nothing || appointment.AllDay)
                return string.Empty;
            bool startToday = appointment.Start.Date == referenceDate.Date;
            bool endToday = appointment.End.Date == referenceDate.Date;
            string start = startToday ? appointment.Start.ToString("t", CultureInfo.CurrentCulture) : string.Empty;
            if (showTimes == ShowTimes.Start)
                return start;
            if (!endToday)
                return start;
            string end = appointment.End.ToString("t", CultureInfo.CurrentCulture);
            return startToday ? start + DefaultStartTimeEndTimeSeparator + end : DefaultEndTimeOnlyPrefix + end;
        }
    }
}
