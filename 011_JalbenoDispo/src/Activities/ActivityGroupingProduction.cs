/*
 * Groups activities by production and supplies a production converter for each group key, built
 * against the base date period.
 */
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    public class ActivityGroupingProduction : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Production; }
        }

        /// <summary>One group per production, ordered by title; activities without production share the empty-string key.</summary>
        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // Grouping uses ProductionId, with 0 standing for no production, and the first
            // activity's production object becomes the key. For example, three activities of
            // production 5 form one group keyed by that production. Activities without a
            // production are keyed by string.Empty and are ordered by an empty title.
            return activities.GroupBy(a => a.Production?.ProductionId ?? 0)
                .Select(g => new { Key = (object)g.First().Production ?? string.Empty, List = g.ToList() })
                .OrderBy(g => (g.Key as ts_DataProduction)?.Title ?? string.Empty)
                .ToDictionary(g => g.Key, g => g.List);
        }

        public IConverter GetKeyConverter(object key)
        {
            ts_DataProduction prod = key as ts_DataProduction;
            // The string.Empty key of the production-less group ends up here.
            if (prod == null)
                return new EmptyConverter();
            return new ProductionConverter(prod, ts_DateTime.BaseDatePeriod);
        }

        #endregion
    }
}
