namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// How two periods are compared (Zeitraum.OverlapsWith, ContainsPeriod, GetOverlappingPeriod).
    /// Several names stand for the same rule; they are the names the callers use.
    /// </summary>
    public enum PeriodComparisonType
    {
        /// <summary>Closed periods: touching at a border counts (a.Start &lt;= b.End and a.End &gt;= b.Start).</summary>
        Touching = 0,
        Normal = Touching,
        Bounds = Touching,
        Inclusive = Touching,
        FULL = Touching,
        Full = Touching,
        OverlapsOrContainsIncludingBoundaries = Touching,
        IncludesIntersection = Touching,
        IsContained = Touching,
        Included = Touching,
        FullyIncluded = Touching,

        /// <summary>Open periods: a real overlap is needed, touching at a border does not count.</summary>
        Overlapping = 1,
        RealOverlapping = Overlapping,
        ExcludingAllBorders = Overlapping,
        WithoutMargins = Overlapping,
        Overlaps = Overlapping,
        OverlapsWith = Overlapping,
        Intersection = Overlapping,
        Intersects = Overlapping,
        IntersectionDuringSharpTimes = Overlapping,

        /// <summary>Compared by calendar days only, both end days included.</summary>
        Days = 2,
        AnyDays = Days,
        NotEqualDays = Days,

        /// <summary>The start of the period lies in the other one (its start included, its end not).</summary>
        Start = 3,

        /// <summary>The start or the end of the period lies in the other one, borders included.</summary>
        StartOrEnd = 4,

        /// <summary>Only the later border counts: a period starting where the other ends touches it, one ending where the other starts does not.</summary>
        RightBorderIncluded = 5,
        LaterDateIncluded = RightBorderIncluded,

        /// <summary>Same start and same end.</summary>
        ExactlyEqual = 6,
    }
}
