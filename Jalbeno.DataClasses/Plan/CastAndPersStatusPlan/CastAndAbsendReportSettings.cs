namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The settings of the cast and absence report (the cast and personal-status plan): how its rows are grouped.
    /// It lives beside the plan's settings, in the namespace its callers name.
    /// </summary>
    public static class CastAndAbsendReportSettings
    {
        /// <summary>What the rows of the cast and absence report are grouped by.</summary>
        public enum CastStatusGrouping
        {
            /// <summary>One group per person.</summary>
            Person = 0,
            /// <summary>Casts with fixed fees grouped apart from the others.</summary>
            FixFees = 1
        }
    }
}
