using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A range of times of day; End may pass midnight (more than 24 hours).
    /// </summary>
    [Serializable]
    public class TimeRange : IEquatable<TimeRange>
    {
        public TimeRange()
        {
        }

        public TimeRange(TimeSpan start, TimeSpan end)
        {
            Start = start;
            End = end;
        }

        /// <summary>Range given in minutes after midnight.</summary>
        public TimeRange(int startMinutes, int endMinutes)
            : this(TimeSpan.FromMinutes(startMinutes), TimeSpan.FromMinutes(endMinutes))
        {
        }

        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }

        /// <summary>Start as minutes after midnight.</summary>
        public int StartMinutes => (int)Start.TotalMinutes;

        /// <summary>End as minutes after midnight of the start day (more than 1440 past midnight).</summary>
        public int EndMinutes => (int)End.TotalMinutes;

        public bool Equals(TimeRange other) => other != null && Start == other.Start && End == other.End;
        public override bool Equals(object obj) => Equals(obj as TimeRange);
        public override int GetHashCode() => HashCode.Combine(Start, End);
        public override string ToString() => $"{Start:hh\\:mm}-{End:hh\\:mm}";
    }
}
