using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of calendar days, Start and End both included (Start == End is one day).
    /// BaseStart as Start or BaseEnd as End stands for an open side.
    /// </summary>
    [Serializable]
    public struct DatePeriod : IComparable<DatePeriod>, IComparable, IEquatable<DatePeriod>
    {
        public DatePeriod(Date start, Date end, string caption = null)
        {
            if (start > end)
                throw new ArgumentException($"{start}>{end}");
            Start = start;
            End = end;
            Caption = caption;
        }

        /// <summary>With <paramref name="orderStartEnd"/> reversed bounds are swapped instead of refused.</summary>
        public DatePeriod(Date start, Date end, bool orderStartEnd)
            : this(start > end && orderStartEnd ? end : start, start > end && orderStartEnd ? start : end)
        {
        }

        /// <summary>The days of the two points in time.</summary>
        public DatePeriod(DateTime start, DateTime end)
            : this(Date.FromDateTime(start), Date.FromDateTime(end))
        {
        }

        /// <summary>The given number of days (at least one) from start on.</summary>
        public DatePeriod(Date start, int daysCount)
        {
            if (daysCount <= 0)
                throw new ArgumentException($"Die Anzahl der Tage muss mindestens 1 sein! ({daysCount})");
            Start = start;
            End = start.AddDays(daysCount - 1);
            Caption = null;
        }

        public static Date BaseStart => Date.MinValue;
        public static Date BaseEnd => Date.MaxValue;
        public static DatePeriod BaseDatePeriod => new DatePeriod(BaseStart, BaseEnd);

        public static DatePeriod GetDatePeriodFromDateTimePeriod(Zeitraum period) => new DatePeriod(Date.FromDateTime(period.Start), Date.FromDateTime(period.End));

        public static DatePeriod GetDatePeriodFromDateTimePeriod(Zeitraum? period) => period.HasValue ? GetDatePeriodFromDateTimePeriod(period.Value) : default(DatePeriod);

        public static DatePeriod GetDatePeriodFromDateTime(DateTime start, DateTime end) => new DatePeriod(Date.FromDateTime(start), Date.FromDateTime(end));

        public static DatePeriod GetDatePeriodFromDateTime(DateTime day) => new DatePeriod(Date.FromDateTime(day), Date.FromDateTime(day));

        /// <summary>A missing start is open, a missing end is open.</summary>
        public static DatePeriod GetDatePeriodFromDateTime(DateTime? start, DateTime? end) =>
            new DatePeriod(start.HasValue ? Date.FromDateTime(start.Value) : BaseStart, end.HasValue ? Date.FromDateTime(end.Value) : BaseEnd);

        public Date Start { get; }
        public Date End { get; }
        public string Caption { get; set; }

        public int TotalDays => (End - Start).Days + 1;

        public bool IsEmpty => Start == default(Date) && End == default(Date);
        public bool IsBaseOrEmpty => IsEmpty || (Start == BaseStart && End == BaseEnd);

        /// <summary>Every day of the period; none for an open period.</summary>
        public IEnumerable<Date> Days
        {
            get
            {
                if (Start == BaseStart || End == BaseEnd)
                    yield break;
                for (var day = Start; day <= End; day = day.AddDays(1))
                    yield return day;
            }
        }

        public bool ContainsDate(Date date) => Start <= date && date <= End;
        public bool ContainsDate(Date? date) => date.HasValue && ContainsDate(date.Value);
        public bool ContainsDate(DateTime dateTime) => ContainsDate(Date.FromDateTime(dateTime));

        public bool ContainsPeriod(DatePeriod period) => Start <= period.Start && period.End <= End;

        /// <summary>Periods sharing one day overlap.</summary>
        public bool OverlapsWith(DatePeriod period) => Start <= period.End && End >= period.Start;

        /// <summary>The Zeitraum is taken as points in time against this period's days (midnight of Start to the midnight after End).</summary>
        public bool OverlapsWith(Zeitraum period) => Start.ToDateTime() < period.End && EndMidnight > period.Start;

        public DatePeriod? GetOverlappingPeriod(DatePeriod period)
        {
            var start = Start > period.Start ? Start : period.Start;
            var end = End < period.End ? End : period.End;
            return end < start ? (DatePeriod?)null : new DatePeriod(start, end);
        }

        public Zeitraum? GetOverlappingPeriod(Zeitraum period)
        {
            var start = Start.ToDateTime() > period.Start ? Start.ToDateTime() : period.Start;
            var end = EndMidnight < period.End ? EndMidnight : period.End;
            return end < start ? (Zeitraum?)null : new Zeitraum(start, end);
        }

        private DateTime EndMidnight => End == BaseEnd ? DateTime.MaxValue : End.ToDateTime().AddDays(1);

        public DatePeriod ExtendTo(Date date) => date < Start ? new DatePeriod(date, End) : date > End ? new DatePeriod(Start, date) : this;

        public DatePeriod Expand(DatePeriod period)
        {
            if (IsEmpty)
                return period;
            if (period.IsEmpty)
                return this;
            return new DatePeriod(Start < period.Start ? Start : period.Start, End > period.End ? End : period.End);
        }

        /// <summary>Start and End as the midnights of their days.</summary>
        public Zeitraum ToDate_DateTimePeriod() => new Zeitraum(Start.ToDateTime(), End.ToDateTime());

        /// <summary>The days as points in time: midnight of Start to the midnight after End.</summary>
        public Zeitraum DateTimePeriod() => new Zeitraum(Start.ToDateTime(), EndMidnight);

        public override string ToString() => ToString(null);

        public string ToString(string format)
        {
            if (!string.IsNullOrEmpty(Caption))
                return Caption;
            if (Start == BaseStart && End == BaseEnd)
                return "Unbekannt";
            if (string.IsNullOrEmpty(format))
                format = "d";
            if (Start == BaseStart)
                return "bis " + End.ToString(format);
            if (End == BaseEnd)
                return "ab " + Start.ToString(format);
            return ToDate_DateTimePeriod().ToString(format, CultureInfo.CurrentCulture);
        }

        public bool Equals(DatePeriod other) => Start == other.Start && End == other.End;
        public override bool Equals(object obj) => obj is DatePeriod other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Start, End);

        public int CompareTo(DatePeriod other)
        {
            int result = Start.CompareTo(other.Start);
            return result != 0 ? result : End.CompareTo(other.End);
        }

        public int CompareTo(object obj) => obj is DatePeriod other ? CompareTo(other) : 0;

        /// <summary>As Zeitraum defines day periods: Start and End at the midnights of their days; an open side stays open.
        /// The other way round goes through GetDatePeriodFromDateTimePeriod (times of day are dropped).</summary>
        public static implicit operator Zeitraum(DatePeriod period) => new Zeitraum(period.Start.ToDateTime(), period.End == BaseEnd ? DateTime.MaxValue : period.End.ToDateTime());

        public static bool operator ==(DatePeriod a, DatePeriod b) => a.Equals(b);
        public static bool operator !=(DatePeriod a, DatePeriod b) => !a.Equals(b);

        /// <summary>Whether the days (from the first day's start to the last day's end) overlap the period, compared as the type says.</summary>
        public bool OverlapsWith(Zeitraum period, PeriodComparisonType type) => DateTimePeriod().OverlapsWith(period, type);
    }
}
