/*
 * Pairs an ISO week-numbering year with a week number, converting a date in through ISOWeek and
 * back out to its Monday-to-Sunday Zeitraum. Comparing and hashing both use Year * 100 + Week.
 */
using System;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar week after ISO 8601 (Monday to Sunday; week 1 holds the year's first Thursday).
    /// </summary>
    [Serializable]
    public struct YearWeek : IComparable<YearWeek>, IComparable, IEquatable<YearWeek>
    {
        public YearWeek(DateTime date)
        {
            // The ISO year can differ from the calendar year: 2024-12-30 lies in week 1 of 2025.
            Year = ISOWeek.GetYear(date);
            Week = ISOWeek.GetWeekOfYear(date);
        }

        public YearWeek(int year, int week)
        {
            // Year and week are stored unchecked; ISOWeek.ToDateTime in Period throws for a week
            // the year does not have.
            Year = year;
            Week = week;
        }

        public int Year { get; }
        public int Week { get; }

        /// <summary>Monday to Sunday of the week.</summary>
        public Zeitraum Period
        {
            get
            {
                var monday = ISOWeek.ToDateTime(Year, Week, DayOfWeek.Monday);
                return new Zeitraum(monday, monday.AddDays(6));
            }
        }

        public override string ToString() => $"KW {Week}/{Year}";

        public bool Equals(YearWeek other) => Year == other.Year && Week == other.Week;
        public override bool Equals(object obj) => obj is YearWeek other && Equals(other);
        public override int GetHashCode() => Year * 100 + Week;
        public int CompareTo(YearWeek other) => (Year * 100 + Week).CompareTo(other.Year * 100 + other.Week);
        public int CompareTo(object obj) => obj is YearWeek other ? CompareTo(other) : 1;

        public static bool operator ==(YearWeek a, YearWeek b) => a.Equals(b);
        public static bool operator !=(YearWeek a, YearWeek b) => !a.Equals(b);
    }
}
