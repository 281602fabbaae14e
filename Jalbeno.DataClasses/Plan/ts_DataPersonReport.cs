using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A report of persons' fees and bonuses: its Word template, sorting and page settings.</summary>
    public class ts_DataPersonReport : ts_DataPlanLayout
    {
        /// <summary>How the report's entries are sorted and grouped.</summary>
        public enum SortingBy
        {
            Person = 0,
            Contract = 1,
            ActivityTimeRetp = 2,
            ProductionNumberDateTime = 3,
            ProductionNumberRetpDateTime = 4,
        }

        /// <summary>The report's page settings, or whether the template's apply.</summary>
        public class PersonReportSettings
        {
            public PageSettings PageSettings { get; set; } = new PageSettings();
            public bool UsePageSettingsFromTemplate { get; set; }
        }

        public ts_DataTemplate Template => TemplateId == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(TemplateId);

        public PersonReportSettings ReportConfiguration => ReadSettings<PersonReportSettings>();
    }
}
