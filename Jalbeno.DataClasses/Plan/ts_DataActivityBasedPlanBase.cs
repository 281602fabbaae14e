namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A plan layout listing activities over a period of PeriodCount units of PeriodType.</summary>
    public abstract class ts_DataActivityBasedPlanBase : ts_DataPlanLayout
    {
        public class ActivityBasedPlanSettings
        {
            public SchedulePeriodType PeriodType { get; set; } = SchedulePeriodType.Month;
            public int PeriodCount { get; set; } = 1;
        }

        public ActivityBasedPlanSettings PlanSettings => ReadSettings<ActivityBasedPlanSettings>();
    }
}
