using System;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Which day-based colours (today, holidays, weekend, school holidays) a plan uses.</summary>
    [Flags]
    public enum SystemDayBasedColors
    {
        None = 0,
        Today = 1,
        Holiday = 2,
        Sunday = 4,
        Saturday = 8,
        SchoolHolidays = 16,
    }
}
