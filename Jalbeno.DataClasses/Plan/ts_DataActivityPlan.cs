namespace Jalbeno.DataClasses.Plan
{
    /// <summary>An activity list or calendar.</summary>
    public class ts_DataActivityPlan : ts_DataActivityBasedPlanBase
    {
        public class ActivityPlanSettings
        {
            /// <summary>The plan is made for one production only.</summary>
            public bool OnlyProductionFilter { get; set; }
        }

        public ActivityPlanSettings ActivitySettings => ReadSettings<ActivityPlanSettings>();
    }
}
