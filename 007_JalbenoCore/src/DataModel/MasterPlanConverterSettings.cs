/*
 * Pairs master-plan report settings with the day-based activity plan they apply to. Both are fixed
 * by the constructor.
 */
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.DataModel
{
    public class MasterPlanConverterSettings
    {
        /// <summary>
        /// These public readonly fields return the same objects as the Settings and Plan properties
        /// below.
        /// </summary>
        public readonly MasterPlanReportSettings m_settings;
        public readonly ts_DataDayBasedActivityPlanBase m_plan;

        public MasterPlanConverterSettings(MasterPlanReportSettings settings,
            ts_DataDayBasedActivityPlanBase plan)
        {
            m_settings = settings;
            m_plan = plan;
        }

        public MasterPlanReportSettings Settings
        {
            get { return m_settings; }
        }

        public ts_DataDayBasedActivityPlanBase Plan
        {
            get { return m_plan; }
        }
    }
}
