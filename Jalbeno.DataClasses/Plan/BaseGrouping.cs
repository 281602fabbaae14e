namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The first grouping of a daily schedule: by date, by date and location, or by daily schedule section.</summary>
    public enum BaseGrouping
    {
        Date = 0,
        Date_Location = 1,
        DailyScheduleSection = 2,
    }
}
