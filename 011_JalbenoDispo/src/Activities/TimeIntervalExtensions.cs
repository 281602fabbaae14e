/*
 * Converts between TimeSpan lengths and TimeInterval steps, treating the enum's numeric value as
 * minutes.
 */
namespace Jalbeno.Dispo.Activities
{
    using System;

    public static class TimeIntervalExtensions
    {
        public static TimeInterval GetTimeInterval(this TimeSpan timeSpan)
        {
            // Rounds up, then picks the largest step not above the result. For example, 14.2
            // minutes become 15 and give FifteenMinutes, while anything under 15, including zero
            // or negative spans, gives TenMinutes.
            double minutes = Math.Ceiling(timeSpan.TotalMinutes);
            if (minutes >= 60)
            {
                return TimeInterval.SixtyMinutes;
            }

            if (minutes >= 30)
            {
                return TimeInterval.ThirtyMinutes;
            }

            if (minutes >= 15)
            {
                return TimeInterval.FifteenMinutes;
            }

            return TimeInterval.TenMinutes;
        }

        public static TimeSpan GetDuration(this TimeInterval timeInterval)
        {
            return TimeSpan.FromMinutes((int)timeInterval);
        }
    }
}
