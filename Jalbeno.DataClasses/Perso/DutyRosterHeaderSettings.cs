using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// How a department's duty roster shows the activity schedule above the staff rows: which activities (a filter
    /// criterion), which stages always show, and whether guest performance stages are grouped.
    /// Stored as XML per department (<see cref="ts_DataDepartment.DutyRosterHeaderSettings"/>).
    /// </summary>
    public class DutyRosterHeaderSettings
    {
        /// <summary>The activity filter of the schedule, as criterion text; empty for all activities.</summary>
        public string PlaningFilter { get; set; }

        [XmlIgnore]
        public CriteriaOperator PlaningFilterCriteria => CriteriaOperator.Parse(PlaningFilter);

        /// <summary>The activity filter as the condition the activity loader adds (empty for all activities).</summary>
        public string GetPrintFilterCriteriaSQLWhere() => new ActivityTsSqlWhereGenerator().Process(PlaningFilterCriteria);

        public List<int> AlwaysVisibleStageIds { get; set; } = new List<int>();

        /// <summary>The stages shown even on days without activities on them.</summary>
        [XmlIgnore]
        public IList<ts_DataLocation> AlwaysVisibleStages => AlwaysVisibleStageIds
            .Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(id))
            .Where(n => n != null).ToList();

        public bool GroupGuestPerformingStages { get; set; }
    }
}
