namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The master plan of productions and stages.</summary>
    public class ts_DataMasterPlan : ts_DataDayBasedActivityPlanBase
    {
        /// <summary>The master plan's settings; they are also its day-based and plan settings.</summary>
        public MasterPlanSettings MasterPlanSettings
        {
            get => DayBasedActivityPlanSettings as MasterPlanSettings;
            set => DayBasedActivityPlanSettings = value;
        }

        protected override DayBasedActivityPlanSettings CreateSettings() => ReadSettings<MasterPlanSettings>();
    }
}
