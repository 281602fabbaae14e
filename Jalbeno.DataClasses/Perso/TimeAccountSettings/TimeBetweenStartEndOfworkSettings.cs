using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The time from start to end of work beyond TimeBetweenStartEndOfwork.</summary>
    [Serializable]
    public class TimeBetweenStartEndOfworkSettings
    {
        public TimeSpan TimeBetweenStartEndOfwork { get; set; }
        /// <summary>Counts the minutes beyond the limit; otherwise one occurrence.</summary>
        public bool InTime { get; set; }
    }
}
