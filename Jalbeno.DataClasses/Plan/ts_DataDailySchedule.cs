namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The daily schedule: one day's activities by section.</summary>
    public class ts_DataDailySchedule : ts_DataPlanLayout
    {
    }
}
