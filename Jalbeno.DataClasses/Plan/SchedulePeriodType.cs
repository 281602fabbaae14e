namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The unit of the period a schedule covers by default.</summary>
    public enum SchedulePeriodType
    {
        None = 0,
        Day = 1,
        Days = 2,
        CalendarWeek = 3,
        Month = 4,
        Season = 5,
        Year = 6,
        Unterlimitiert = 7,
    }
}
