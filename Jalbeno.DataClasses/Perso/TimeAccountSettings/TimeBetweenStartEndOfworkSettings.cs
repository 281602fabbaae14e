using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The time from start to end of work beyond TimeBetweenStartEndOfwork.</summary>
    [Serializable]
    public class TimeBetweenStartEndOfworkSettings
    {
        public TimeSpan TimeBetweenStartEndOfwork { get; set; }
    }
}
