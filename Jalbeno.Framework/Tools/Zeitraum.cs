using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period between two points in time. Day-based members (ContainsDate, Days, NumDays, weeks, months)
    /// count the calendar days from Start to End, both included; time-based members (ContainsDateTime,
    /// GetTimeSpan, OverlapsMinutesWith) use the points in time. DateTime.MinValue as Start or
    /// DateTime.MaxValue as End stands for an open side.
    /// </summary>
    [Serializable]
    public struct Zeitraum : IComparable<Zeitraum>, IComparable, IEquatable<Zeitraum>, IFormattable
    {
        public Zeitraum(DateTime start, DateTime end)
        {
            if (start > end)
                throw new ArgumentException($"{start}>{end}");
            Start = start;
            End = end;
        }

        /// <summary>A missing start or end leaves that side open.</summary>
        public Zeitraum(DateTime? start, DateTime? end)
            : this(start ?? DateTime.MinValue, end ?? DateTime.MaxValue)
        {
        }

        public Zeitraum(Zeitraum period)
            : this(period.Start, period.End)
        {
        }

        /// <summary>The single day of the given date.</summary>
        public Zeitraum(DateTime day)
            : this(day.Date, day.Date)
        {
        }

        /// <summary>A period of the given number of days from start on (1 day: start to start).</summary>
        public Zeitraum(DateTime start, int days)
        {
            if (days <= 0)
                throw new ArgumentException($"Die Anzahl der Tage muss mindestens 1 sein! ({days})");
            Start = start;
            End = start.AddDays(days - 1);
        }

        /// <summary>The times of the range on the given day; a range end past 24:00 lies on the following day.</summary>
        public Zeitraum(DateTime day, TimeRange timeRange)
            : this(day.Date + timeRange.Start, day.Date + timeRange.End)
        {
        }

        /// <summary>The times of day on the given day; an end not after the start lies on the following day.</summary>
        public Zeitraum(DateTime day, TimeSpan start, TimeSpan end)
            : this(day.Date + start, day.Date + (end <= start && end < TimeSpan.FromDays(1) ? end.Add(TimeSpan.FromDays(1)) : end))
        {
        }

        /// <summary>The days of the month.</summary>
        public Zeitraum(YearMonth month)
            : this(month.FirstDay, month.LastDay)
        {
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public bool IsEmpty => Start == default(DateTime) && End == default(DateTime);
        public bool IsOpen => Start == DateTime.MinValue || End == DateTime.MaxValue;

        /// <summary>Number of calendar days, both end days included.</summary>
        public int NumDays => (End.Date - Start.Date).Days + 1;

        /// <summary>Every calendar day of the period; none for an open period.</summary>
        public IEnumerable<DateTime> Days
        {
            get
            {
                if (IsOpen)
                    yield break;
                for (DateTime day = Start.Date; day <= End.Date; day = day.AddDays(1))
                    yield return day;
            }
        }

        /// <summary>Number of whole weeks (7 days) in the period.</summary>
        public int GetTotalWeeks() => NumDays / 7;

        /// <summary>Number of calendar weeks (Monday to Sunday) the period touches.</summary>
        public int GetOverlapWeeks()
        {
            DateTime monday = Start.Date.AddDays(-(((int)Start.DayOfWeek + 6) % 7));
            return ((End.Date - monday).Days / 7) + 1;
        }

        /// <summary>Number of calendar months the period touches.</summary>
        public int NumMonths => (End.Year * 12 + End.Month) - (Start.Year * 12 + Start.Month) + 1;

        /// <summary>The calendar months the period touches.</summary>
        public IEnumerable<YearMonth> Month
        {
            get
            {
                if (IsOpen)
                    yield break;
                for (var month = new YearMonth(Start); month <= new YearMonth(End); month = month.AddMonths(1))
                    yield return month;
            }
        }

        /// <summary>Number of calendar months lying wholly in the period.</summary>
        public int FullMonth
        {
            get
            {
                int count = 0;
                foreach (var month in FullMonths())
                    count++;
                return count;
            }
        }

        /// <summary>Number of days outside the whole calendar months of the period.</summary>
        public int DaysNotInFullMonth
        {
            get
            {
                int days = NumDays;
                foreach (var month in FullMonths())
                    days -= DateTime.DaysInMonth(month.Year, month.Month);
                return days;
            }
        }

        private IEnumerable<DateTime> FullMonths()
        {
            var first = new DateTime(Start.Year, Start.Month, 1);
            if (first < Start.Date)
                first = first.AddMonths(1);
            for (var m = first; m.AddMonths(1).AddDays(-1) <= End.Date; m = m.AddMonths(1))
                yield return m;
        }

        public TimeSpan GetTimeSpan() => End - Start;

        public bool ContainsDate(DateTime date) => Start.Date <= date.Date && date.Date <= End.Date;

        public bool ContainsDate(DateTime? date) => date.HasValue && ContainsDate(date.Value);

        public bool ContainsDate(Date date) => ContainsDate(date.ToDateTime());

        /// <summary>With <paramref name="compareTime"/> the point in time is checked, otherwise the day.</summary>
        public bool ContainsDate(DateTime date, bool compareTime) => compareTime ? ContainsDateTime(date) : ContainsDate(date);

        public bool ContainsDateTime(DateTime dateTime) => Start <= dateTime && dateTime <= End;

        public bool OverlapsWith(Zeitraum other) => OverlapsWith(other, PeriodComparisonType.Touching);
        /// <summary>Whether the period overlaps the days of the date period.</summary>
        public bool OverlapsWith(DatePeriod other) => other.OverlapsWith(this);

        /// <summary>Whether the periods lie less than <paramref name="gap"/> apart (a rest time between them is too short) or overlap.</summary>
        public bool OverlapsWith(Zeitraum other, TimeSpan gap) => other.Start - End < gap && Start - other.End < gap;

        public bool OverlapsWith(Zeitraum other, PeriodComparisonType type)
        {
            switch (type)
            {
                case PeriodComparisonType.Overlapping:
                    return Start < other.End && End > other.Start;
                case PeriodComparisonType.Days:
                    return Start.Date <= other.End.Date && End.Date >= other.Start.Date;
                case PeriodComparisonType.Start:
                    return other.Start <= Start && (Start < other.End || Start == other.Start);
                case PeriodComparisonType.StartOrEnd:
                    return other.ContainsDateTime(Start) || other.ContainsDateTime(End);
                case PeriodComparisonType.RightBorderIncluded:
                    return Start <= other.End && End > other.Start;
                case PeriodComparisonType.ExactlyEqual:
                    return Start == other.Start && End == other.End;
                default:
                    return Start <= other.End && End >= other.Start;
            }
        }

        public bool ContainsPeriod(Zeitraum other) => ContainsPeriod(other, PeriodComparisonType.Touching);

        public bool ContainsPeriod(Zeitraum other, PeriodComparisonType type)
        {
            switch (type)
            {
                case PeriodComparisonType.Overlapping:
                    return Start < other.Start && other.End < End;
                case PeriodComparisonType.Days:
                    return Start.Date <= other.Start.Date && other.End.Date <= End.Date;
                case PeriodComparisonType.Start:
                case PeriodComparisonType.StartOrEnd:
                    return ContainsDateTime(other.Start);
                case PeriodComparisonType.RightBorderIncluded:
                    return Start < other.Start && other.End <= End;
                case PeriodComparisonType.ExactlyEqual:
                    return Equals(other);
                default:
                    return Start <= other.Start && other.End <= End;
            }
        }

        /// <summary>The common part of both periods, null if they don't overlap in the given way.</summary>
        public Zeitraum? GetOverlappingPeriod(Zeitraum other) => GetOverlappingPeriod(other, PeriodComparisonType.Touching);

        public Zeitraum? GetOverlappingPeriod(Zeitraum other, PeriodComparisonType type)
        {
            if (!OverlapsWith(other, type))
                return null;
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            return start <= end ? new Zeitraum(start, end) : (Zeitraum?)null;
        }

        /// <summary>Length of the common part of both periods; zero if they don't overlap.</summary>
        public TimeSpan GetOverlapsTimeSpan(Zeitraum other)
        {
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            return end > start ? end - start : TimeSpan.Zero;
        }

        public int OverlapsMinutesWith(Zeitraum other) => (int)GetOverlapsTimeSpan(other).TotalMinutes;

        /// <summary>The period widened so that it holds the given point in time.</summary>
        public Zeitraum ExtendTo(DateTime date)
        {
            if (date < Start)
                return new Zeitraum(date, End);
            if (date > End)
                return new Zeitraum(Start, date);
            return this;
        }

        /// <summary>The smallest period holding both; an empty period is ignored.</summary>
        public Zeitraum Expand(Zeitraum other)
        {
            if (IsEmpty)
                return other;
            if (other.IsEmpty)
                return this;
            return new Zeitraum(Start < other.Start ? Start : other.Start, End > other.End ? End : other.End);
        }

        /// <summary>Pieces of the given number of calendar weeks (Monday to Sunday), cut at the period's borders.</summary>
        public IEnumerable<Zeitraum> SplitByWeeks(int weeks)
        {
            if (weeks < 1)
                throw new ArgumentOutOfRangeException(nameof(weeks));
            DateTime start = Start.Date;
            while (start <= End.Date)
            {
                DateTime end = start.AddDays(7 * weeks - 1 - (((int)start.DayOfWeek + 6) % 7));
                if (end > End.Date)
                    end = End.Date;
                yield return new Zeitraum(start, end);
                start = end.AddDays(1);
            }
        }

        /// <summary>The period cut at every midnight; a piece ending at midnight ends there.</summary>
        public IEnumerable<Zeitraum> SplitByDay()
        {
            if (Start == End)
            {
                yield return this;
                yield break;
            }
            DateTime start = Start;
            while (start < End)
            {
                DateTime end = start.Date.AddDays(1);
                if (end > End)
                    end = End;
                yield return new Zeitraum(start, end);
                start = end;
            }
        }

        /// <summary>The days of the period as points in time: from Start's midnight to the midnight after End's day.</summary>
        public Zeitraum GetDateTimePeriod() => new Zeitraum(Start.Date, End == DateTime.MaxValue ? End : End.Date.AddDays(1));

        public DatePeriod GetDatePeriodFromDateTimePeriod() => DatePeriod.GetDatePeriodFromDateTimePeriod(this);

        /// <summary>Like ToString, but an open period reads as <paramref name="allText"/>.</summary>
        public string PrettyPrint(string allText)
        {
            if (Start == DateTime.MinValue && End == DateTime.MaxValue)
                return allText;
            return ToString();
        }

        public override string ToString() => ToString(null, CultureInfo.CurrentCulture);

        public string ToString(string format) => ToString(format, CultureInfo.CurrentCulture);

        /// <summary>The times of day of the start and the end in the format, e.g. "08:00-12:30".</summary>
        public string ToString(ts_TimeFormat format) => ts_DateTime.TimeFormat(Start, format) + "-" + ts_DateTime.TimeFormat(End, format);

        /// <summary>
        /// "d" style dates when both sides lie at midnight, otherwise date and time; a given format applies to both sides.
        /// One day, a whole month, a whole year and a Monday to Sunday week are written short.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (Start == DateTime.MinValue && End == DateTime.MaxValue)
                return "Unbekannt";
            bool dateOnly = Start.TimeOfDay == TimeSpan.Zero && End.TimeOfDay == TimeSpan.Zero;
            if (string.IsNullOrEmpty(format))
                format = dateOnly ? "d" : "g";
            if (Start == DateTime.MinValue)
                return "bis " + End.ToString(format, formatProvider);
            if (End == DateTime.MaxValue)
                return "ab " + Start.ToString(format, formatProvider);
            if (dateOnly && format == "d")
            {
                if (Start == End)
                    return Start.ToString(format, formatProvider);
                if (Start.Day == 1 && End == Start.AddMonths(1).AddDays(-1))
                    return Start.ToString("MMMM yyyy", formatProvider);
                if (Start.Day == 1 && Start.Month == 1 && End == Start.AddYears(1).AddDays(-1))
                    return Start.ToString("yyyy", formatProvider);
                if (Start.DayOfWeek == DayOfWeek.Monday && End == Start.AddDays(6))
                {
                    var week = new YearWeek(Start);
                    return $"KW {week.Week}/{week.Year}";
                }
            }
            return Start.ToString(format, formatProvider) + "-" + End.ToString(format, formatProvider);
        }

        public bool Equals(Zeitraum other) => Start == other.Start && End == other.End;
        public override bool Equals(object obj) => obj is Zeitraum other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Start, End);

        public int CompareTo(Zeitraum other)
        {
            int result = Start.CompareTo(other.Start);
            return result != 0 ? result : End.CompareTo(other.End);
        }

        public int CompareTo(object obj) => obj is Zeitraum other ? CompareTo(other) : 1;

        public static bool operator ==(Zeitraum a, Zeitraum b) => a.Equals(b);
        public static bool operator !=(Zeitraum a, Zeitraum b) => !a.Equals(b);
    }
}
