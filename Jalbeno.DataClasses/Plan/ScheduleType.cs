namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The kinds of schedules offered to clients.</summary>
    public enum ScheduleType
    {
        Unknown = 0,
        ProductionPlan = 1,
        MasterPlan = 2,
        ActivityCalender = 3,
        CastAndPersStatusPlan = 4,
        ActivityListPlan = 5,
        DailySchedule = 6,
    }
}
