namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// How a time of day is written (ts_DateTime.TimeFormat).
    /// </summary>
    public enum ts_TimeFormat
    {
        /// <summary>"14:30"</summary>
        HH_mm___HH_mm = 0,
        HourMinute = HH_mm___HH_mm,
        ShortWithoutSeconds = HH_mm___HH_mm,
        TimeOnly = HH_mm___HH_mm,
        /// <summary>"1430"</summary>
        HHMM = 1,
        /// <summary>"14:30:00"</summary>
        LongTime = 2,
        /// <summary>Minutes since midnight, "870"</summary>
        Minutes = 3,
    }
}
