namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A plan layout with a row block per day (master plan, calendar).</summary>
    public abstract class ts_DataDayBasedActivityPlanBase : ts_DataActivityBasedPlanBase
    {
        /// <summary>The day-based settings: the plan's settings object (read from the layout's settings when first asked for; a template may set its own).</summary>
        public DayBasedActivityPlanSettings DayBasedActivityPlanSettings
        {
            get => PlanSettings as DayBasedActivityPlanSettings;
            set => PlanSettings = value;
        }

        protected sealed override ActivityBasedPlanSettings CreatePlanSettings() => CreateSettings();

        /// <summary>The settings of the layout's kind, read from its stored settings.</summary>
        protected virtual DayBasedActivityPlanSettings CreateSettings() => ReadSettings<DayBasedActivityPlanSettings>();
    }
}
