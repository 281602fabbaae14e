/*
 * Wraps a DateTime held at midnight so that a calendar day can be compared, ordered, hashed and
 * formatted as a day. Every constructor and factory either passes through the DateTime-taking
 * constructor or passes a valid year, month and day. The time of day is therefore always zero, and
 * equality, the operators and subtraction compare whole days.
 */
using System;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar day without time of day.
    /// </summary>
    [Serializable]
    public struct Date : IComparable<Date>, IComparable, IEquatable<Date>, IFormattable
    {
        private readonly DateTime m_value;

        public Date(int year, int month, int day)
        {
            // Throws ArgumentOutOfRangeException for a day that does not exist, such as
            // 2025-02-30.
            m_value = new DateTime(year, month, day);
        }

        public Date(DateTime dateTime)
        {
            // Dropping the time here keeps two values of the same day equal: 08:00 and 17:00 on
            // one day give the same Date.
            m_value = dateTime.Date;
        }

        public static Date Today => new Date(DateTime.Today);
        /// <summary>
        /// Equal to default(Date), because default(DateTime) is DateTime.MinValue.
        /// </summary>
        public static Date MinValue => new Date(DateTime.MinValue);
        public static Date MaxValue => new Date(DateTime.MaxValue);

        public int Year => m_value.Year;
        public int Month => m_value.Month;
        public int Day => m_value.Day;
        public DayOfWeek DayOfWeek => m_value.DayOfWeek;

        public static Date FromDateTime(DateTime dateTime) => new Date(dateTime);

        public DateTime ToDateTime() => m_value;

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the result would fall outside DateTime's range.
        /// </summary>
        public Date AddDays(int days) => new Date(m_value.AddDays(days));

        public YearWeek GetYearWeek() => new YearWeek(m_value);

        /// <summary>The point in time the given hours after midnight of this day.</summary>
        public DateTime AddHours(double hours) => m_value.AddHours(hours);

        /// <summary>The day as points in time: its midnight to the following midnight.</summary>
        public Zeitraum ToDateTimePeriod() => new Zeitraum(m_value, m_value.AddDays(1));

        public string ToShortDateString() => m_value.ToShortDateString();
        public override string ToString() => m_value.ToString("d", CultureInfo.CurrentCulture);
        /// <summary>
        /// A null or empty format falls back to the short date pattern, as ToString() does.
        /// </summary>
        public string ToString(string format) => m_value.ToString(string.IsNullOrEmpty(format) ? "d" : format, CultureInfo.CurrentCulture);
        public string ToString(string format, IFormatProvider formatProvider) => m_value.ToString(string.IsNullOrEmpty(format) ? "d" : format, formatProvider);

        public bool Equals(Date other) => m_value == other.m_value;
        public override bool Equals(object obj) => obj is Date other && Equals(other);
        public override int GetHashCode() => m_value.GetHashCode();
        public int CompareTo(Date other) => m_value.CompareTo(other.m_value);
        /// <summary>
        /// Any object that is not a Date, null included, sorts before this one.
        /// </summary>
        public int CompareTo(object obj) => obj is Date other ? CompareTo(other) : 1;

        public static bool operator ==(Date a, Date b) => a.m_value == b.m_value;
        public static bool operator !=(Date a, Date b) => a.m_value != b.m_value;
        public static bool operator <(Date a, Date b) => a.m_value < b.m_value;
        public static bool operator >(Date a, Date b) => a.m_value > b.m_value;
        public static bool operator <=(Date a, Date b) => a.m_value <= b.m_value;
        public static bool operator >=(Date a, Date b) => a.m_value >= b.m_value;
        /// <summary>
        /// Both sides lie at midnight, so the result is a whole number of days; for example,
        /// 2025-03-10 minus 2025-03-01 is 9 days.
        /// </summary>
        public static TimeSpan operator -(Date a, Date b) => a.m_value - b.m_value;

        /// <summary>The day as the point in time of its midnight. The other way round goes through FromDateTime (the time of day is dropped).</summary>
        public static implicit operator DateTime(Date date) => date.m_value;
    }
}
