/*
 * Groups activities by calendar month using YearMonth keys in ascending order. Each key is turned
 * back into that month's period for a period converter.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingMonth : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Month; }
        }

        /// <summary>One group per calendar month (YearMonth key), in time order.</summary>
        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // A YearMonth is built per activity and grouping uses its equality, so two activities
            // in March of the same year share one group.
            return activities.GroupBy(a => new Framework.Tools.YearMonth(a.Date)).OrderBy(g => g.Key).ToDictionary(g => (object)g.Key, g => g.ToList());
        }

        public IConverter GetKeyConverter(object key)
        {
            // Keys of any other type, including null, get an empty converter.
            if (!(key is Framework.Tools.YearMonth))
                return new EmptyConverter();

            var month = (Framework.Tools.YearMonth)key;
            return new PeriodConverter(month.GetZeitraum());
        }

        #endregion
    }
}
