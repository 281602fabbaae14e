namespace Jalbeno.DataClasses.Plan.ActivityCastPlan
{
    /// <summary>An activity cast plan (plan kind DispoActivityCastPlan).</summary>
    public class ts_DataDispoActivityCastPlan : ts_DataPlanLayout
    {
        private DispoActivityCastPlanSettings m_settings;

        /// <summary>Read from the plan's stored settings on first use.</summary>
        public DispoActivityCastPlanSettings DispoActivityCastPlanSettings
        {
            get => m_settings ??= ReadSettings<DispoActivityCastPlanSettings>();
            set => m_settings = value;
        }
    }
}
