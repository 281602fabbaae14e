using Jalbeno.DataClasses.Plan;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>A plan layout that exports payment order positions.</summary>
    public class ts_DataCashCommandExportPlan : ts_DataPlanLayout
    {
        /// <summary>The stored export settings (XML), handed to the plan generator as they are.</summary>
        public string PlanSettings => SettingsData;
    }
}
