namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The settings of a master plan: those of a day-based plan, with its filter choices.</summary>
    public class MasterPlanSettings : DayBasedActivityPlanSettings
    {
        public bool ShowVariantFilter { get; set; }
        public bool ShowMultiProductionFilter { get; set; }
    }
}
