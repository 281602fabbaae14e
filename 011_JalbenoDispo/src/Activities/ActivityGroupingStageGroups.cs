/*
 * Groups activities by the location group of their stage and maps each group object to a stage
 * group converter for its heading.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingStageGroups : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.StageGroup; }
        }

        /// <summary>One group per stage group, in group order; activities on a stage without group share the empty-string key.</summary>
        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // Activities with no stage, or whose stage has no group, share id 0 and so form one
            // group keyed by string.Empty.
            return activities.GroupBy(a => a.Stage?.LocationGroup?.LocationGroupId ?? 0)
                .Select(g => new { Group = g.First().Stage?.LocationGroup, List = g.ToList() })
                .OrderBy(g => g.Group == null).ThenBy(g => g.Group?.Sort).ThenBy(g => g.Group?.Name)
                .ToDictionary(g => (object)g.Group ?? string.Empty, g => g.List);
        }

        public IConverter GetKeyConverter(object key)
        {
            ts_DataLocationGroup group = key as ts_DataLocationGroup;
            // The string.Empty key of the ungrouped bucket gets an empty converter.
            if (group == null)
                return new EmptyConverter();
            return new StageGroupConverter(group);
        }

        #endregion
    }
}
