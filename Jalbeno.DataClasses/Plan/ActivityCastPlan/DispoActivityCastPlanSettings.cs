using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Plan.ActivityCastPlan
{
    /// <summary>The settings of an activity cast plan: which casts it prints and the templates of one- and multi-part activities.</summary>
    public class DispoActivityCastPlanSettings
    {
        public SelectSort SelectAndSort { get; set; }
        public bool WithUncastedRoles { get; set; }
        public bool WithProductionTeam { get; set; }
        /// <summary>Also prints locked casts.</summary>
        public bool WithLooked { get; set; }
        public bool WithCover { get; set; }
        public bool WithRequested { get; set; }
        /// <summary>Only roles of these owner groups; all when null.</summary>
        public List<int> RoleOwnerIds { get; set; }
        public int? SinglePartTemplateId { get; set; }
        public int? MultiPartTemplateId { get; set; }

        [XmlIgnore]
        public ts_DataTemplate SinglePartTemplate => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(SinglePartTemplateId);

        [XmlIgnore]
        public ts_DataTemplate MultiPartTemplate => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(MultiPartTemplateId);
    }
}
