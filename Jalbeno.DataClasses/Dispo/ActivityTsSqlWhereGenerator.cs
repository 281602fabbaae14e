using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Turns an activity filter criterion into the condition the activity loader adds to its query
    /// (<see cref="ActivityFilter.FilterString"/>). The criterion stand-in keeps its text, which is the condition.
    /// </summary>
    public class ActivityTsSqlWhereGenerator
    {
        /// <summary>The condition of the criterion; empty without one.</summary>
        public string Process(CriteriaOperator criteria) => CriteriaOperator.ToString(criteria);

        /// <summary>The activities that meet the condition (read again with it); all of them when it is empty.</summary>
        public static IEnumerable<ts_DataActivity> FilterActivities(IEnumerable<ts_DataActivity> activities, string condition)
        {
            var list = activities.ToList();
            if (string.IsNullOrWhiteSpace(condition) || list.Count == 0)
                return list;
            var ids = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter { ActivityIds = list.Select(n => n.ActivityId).ToList(), FilterString = condition })
                .Select(n => n.ActivityId).ToHashSet();
            return list.Where(n => ids.Contains(n.ActivityId));
        }
    }
}
