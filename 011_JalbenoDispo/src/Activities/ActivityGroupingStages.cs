/*
 * Groups activities by stage, with the stage object as the key, and builds a stage converter for
 * each group heading.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingStages : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Stage; }
        }

        /// <summary>One group per stage, in stage order; activities without stage share the empty-string key.</summary>
        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // LocationId 0 collects every activity without a stage. The first activity's stage
            // stands for the whole group.
            return activities.GroupBy(a => a.Stage?.LocationId ?? 0)
                .Select(g => new { Stage = g.First().Stage, List = g.ToList() })
                .OrderBy(g => g.Stage == null).ThenBy(g => g.Stage?.Sort).ThenBy(g => g.Stage?.Name)
                .ToDictionary(g => (object)g.Stage ?? string.Empty, g => g.List);
        }

        public IConverter GetKeyConverter(object key)
        {
            ts_DataLocation stage = key as ts_DataLocation;
            // Non-stage keys, such as the empty string, get an empty converter.
            if (stage == null)
                return new EmptyConverter();
            return new StageConverter(stage);
        }

        #endregion
    }
}
