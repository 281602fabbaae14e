namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The master plan of productions and stages.</summary>
    public class ts_DataMasterPlan : ts_DataActivityBasedPlanBase
    {
        public class MasterPlanSettingsData
        {
            public bool WithProductionFilter { get; set; }
        }

        public MasterPlanSettingsData MasterPlanSettings => ReadSettings<MasterPlanSettingsData>();
    }
}
