using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The daily schedule: one day's activities by section.</summary>
    public class ts_DataDailySchedule : ts_DataPlanLayout
    {
        private DailyScheduleSettings m_settings;

        /// <summary>The schedule's settings, read from the layout's stored settings when first asked for.</summary>
        public DailyScheduleSettings DailyScheduleSettings
        {
            get => m_settings ??= ReadSettings<DailyScheduleSettings>();
            set => m_settings = value;
        }

        /// <summary>The Word template the schedule is printed with, if any.</summary>
        public ts_DataTemplate Template { get => TemplateId == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(TemplateId); set => TemplateId = value?.TemplateId ?? 0; }

        /// <summary>The schedule's free note (may hold converter placeholders), kept like the layout's free texts.</summary>
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
    }
}
