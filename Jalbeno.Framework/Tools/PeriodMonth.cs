/*
 * Holds a closed range of YearMonth values and derives from it a month count, the list of months
 * and a Zeitraum. The constructors end in the YearMonth pair one, which refuses a Start after End.
 * The count comes from YearMonth.GetMonthDifference and the list steps Start forward with
 * AddMonths, so both agree on the number of months.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A run of whole months from Start to End, both included.
    /// </summary>
    [Serializable]
    public struct PeriodMonth : IEquatable<PeriodMonth>
    {
        public PeriodMonth(YearMonth start, YearMonth end)
        {
            if (start > end)
                throw new ArgumentException($"{start}>{end}");
            Start = start;
            End = end;
        }

        /// <summary>The given number of months (at least one) from start on.</summary>
        public PeriodMonth(YearMonth start, int months)
            : this(start, start.AddMonths(Math.Max(months, 1) - 1))
        {
        }

        /// <summary>The months the period touches.</summary>
        public PeriodMonth(Zeitraum period)
            : this(new YearMonth(period.Start), new YearMonth(period.End))
        {
        }

        public YearMonth Start { get; }
        public YearMonth End { get; }

        /// <summary>
        /// True for default(PeriodMonth), whose months both have Year 0.
        /// </summary>
        public bool IsEmpty => Start.IsEmpty && End.IsEmpty;

        public bool Contains(YearMonth month) => Start <= month && month <= End;
        /// <summary>Whether the day lies in the months (counted in whole weeks with <paramref name="isMonthWeekPeriod"/>).</summary>
        public bool ContainsDate(DateTime date, bool isMonthWeekPeriod) => GetPeriod(isMonthWeekPeriod).ContainsDate(date);

        /// <summary>
        /// Example: 2024-11 to 2025-02 gives a difference of 3, so 4 months.
        /// </summary>
        public int GetTotalMonth() => End.GetMonthDifference(Start) + 1;

        /// <summary>
        /// With isMonthWeekPeriod both borders move to whole weeks as YearMonth defines them, so
        /// the Zeitraum may reach into neighbouring months.
        /// </summary>
        public Zeitraum GetPeriod(bool isMonthWeekPeriod = false) => new Zeitraum(Start.GetFirstDate(isMonthWeekPeriod), End.GetLastDate(isMonthWeekPeriod));

        public IList<YearMonth> GetMonthList() => GetYearMonthList().ToList();

        public YearMonth[] GetYearMonthList()
        {
            var start = Start;
            return Enumerable.Range(0, GetTotalMonth()).Select(start.AddMonths).ToArray();
        }

        public override string ToString() => ToString("MMMM yyyy");

        public string ToString(string format)
        {
            if (Start == End)
                return Start.ToString(format);
            // A whole single calendar year, such as January to December 2025, is written as the
            // year alone.
            if (Start.Year == End.Year && Start.Month == 1 && End.Month == 12)
                return Start.Year.ToString();
            return Start.ToString(format) + " - " + End.ToString(format);
        }

        public bool Equals(PeriodMonth other) => Start == other.Start && End == other.End;
        public override bool Equals(object obj) => obj is PeriodMonth other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Start, End);
        public static bool operator ==(PeriodMonth a, PeriodMonth b) => a.Equals(b);
        public static bool operator !=(PeriodMonth a, PeriodMonth b) => !a.Equals(b);
    }
}
