/*
 * Stores a year and a month and bases its order, equality and hashing on the number yyyyMM. Month
 * arithmetic goes through a running count of months. The month-week mode builds on
 * GetFirstDate(true): a month starts on the Monday of the week of its first day and ends the day
 * before the next month's such start. Consecutive months therefore fit together without gap or
 * overlap.
 */
using System;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar month. In a month-week period (time accounts counted in whole weeks) a month runs
    /// from the Monday on or before its first day to the Sunday before the next month's such Monday.
    /// </summary>
    [Serializable]
    public struct YearMonth : IComparable<YearMonth>, IComparable, IEquatable<YearMonth>
    {
        public YearMonth(int year, int month)
        {
            // Only the month is checked; Year 0 is what IsEmpty treats as no month, and
            // default(YearMonth) has it.
            if (month < 1 || month > 12)
                throw new ArgumentOutOfRangeException(nameof(month), month, null);
            Year = year;
            Month = month;
        }

        public YearMonth(DateTime date)
            : this(date.Year, date.Month)
        {
        }

        /// <summary>The month the date belongs to; in a month-week period that may be the following month.</summary>
        public YearMonth(DateTime date, bool isMonthWeekPeriod)
            : this(date.Year, date.Month)
        {
            // Example: 2025-03-31 is a Monday, and April 2025 starts its weeks on that day, so the
            // date counts as April.
            if (isMonthWeekPeriod && date.Date >= AddMonths(1).GetFirstDate(true))
                this = AddMonths(1);
        }

        public int Year { get; }
        public int Month { get; }

        /// <summary>The month as number yyyyMM, e.g. 202503.</summary>
        public int Value => Year * 100 + Month;

        public bool IsEmpty => Year == 0;
        public bool IsEndOfQuartal => Month % 3 == 0;

        public DateTime FirstDay => new DateTime(Year, Month, 1);
        public DateTime LastDay => new DateTime(Year, Month, DaysInMonth());

        public int DaysInMonth() => DateTime.DaysInMonth(Year, Month);

        public DateTime GetFirstDate(bool isMonthWeekPeriod = false)
        {
            var first = FirstDay;
            // ((int)DayOfWeek + 6) % 7 is the number of days since Monday (Sunday gives 6). March
            // 2025 begins on a Saturday, so the start moves back 5 days to Monday 2025-02-24.
            return isMonthWeekPeriod ? first.AddDays(-(((int)first.DayOfWeek + 6) % 7)) : first;
        }

        public DateTime GetLastDate(bool isMonthWeekPeriod = false)
        {
            // Example: the following month's start for March 2025 is 2025-03-31, so March ends on
            // Sunday 2025-03-30.
            return isMonthWeekPeriod ? AddMonths(1).GetFirstDate(true).AddDays(-1) : LastDay;
        }

        public Zeitraum GetZeitraum(bool isMonthWeekPeriod = false) => new Zeitraum(GetFirstDate(isMonthWeekPeriod), GetLastDate(isMonthWeekPeriod));

        public DatePeriod GetDatePeriod(bool isMonthWeekPeriod = false) => new DatePeriod(Date.FromDateTime(GetFirstDate(isMonthWeekPeriod)), Date.FromDateTime(GetLastDate(isMonthWeekPeriod)));

        public YearMonth AddMonths(int months)
        {
            // Zero-based count of months since year 0; 2024-12 plus 1 gives 24300, which splits
            // into year 2025 and month 1.
            int index = Year * 12 + Month - 1 + months;
            return new YearMonth(index / 12, index % 12 + 1);
        }

        /// <summary>Months from <paramref name="other"/> to this month (negative if other is later).</summary>
        public int GetMonthDifference(YearMonth other) => (Year * 12 + Month) - (other.Year * 12 + other.Month);

        public string GetMonthName() => CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month);
        public string GetMonthName(bool abbreviated) => FirstDay.GetMonthName(abbreviated);

        public override string ToString() => IsEmpty ? string.Empty : FirstDay.ToString("MMMM yyyy", CultureInfo.CurrentCulture);
        public string ToString(string format) => IsEmpty ? string.Empty : FirstDay.ToString(format, CultureInfo.CurrentCulture);

        public bool Equals(YearMonth other) => Year == other.Year && Month == other.Month;
        public override bool Equals(object obj) => obj is YearMonth other && Equals(other);
        public override int GetHashCode() => Value;
        /// <summary>
        /// Because Month stays below 100, comparing the yyyyMM numbers orders months by time.
        /// </summary>
        public int CompareTo(YearMonth other) => Value.CompareTo(other.Value);
        public int CompareTo(object obj) => obj is YearMonth other ? CompareTo(other) : 1;

        public static bool operator ==(YearMonth a, YearMonth b) => a.Equals(b);
        public static bool operator !=(YearMonth a, YearMonth b) => !a.Equals(b);
        public static bool operator <(YearMonth a, YearMonth b) => a.Value < b.Value;
        public static bool operator >(YearMonth a, YearMonth b) => a.Value > b.Value;
        public static bool operator <=(YearMonth a, YearMonth b) => a.Value <= b.Value;
        public static bool operator >=(YearMonth a, YearMonth b) => a.Value >= b.Value;
    }
}
