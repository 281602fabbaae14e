/*
 * Each weekday is one bit, Monday 1 to Sunday 64, so days combine with |; None means no day.
 */
using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A set of weekdays.</summary>
    [Flags]
    public enum DayOfWeekFlag
    {
        None = 0,
        Monday = 1 << 0,
        Tuesday = 1 << 1,
        Wednesday = 1 << 2,
        Thursday = 1 << 3,
        Friday = 1 << 4,
        Saturday = 1 << 5,
        Sunday = 1 << 6,
    }
}
