/*
 * Groups activities by calendar day and supplies, for each day key, a converter that renders the
 * group heading. GetGroupedActivities produces DateTime keys, which GetKeyConverter recognises;
 * any other key gets an empty converter.
 */
using Jalbeno.Core;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    public class ActivityGroupingDate : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Date; }
        }

        /// <summary>One group per day, in date order.</summary>
        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // Date.Date strips the time of day, so activities at 09:00 and 20:00 on the same day
            // fall into one group keyed by midnight of that day.
            return activities.GroupBy(a => a.Date.Date).OrderBy(g => g.Key).ToDictionary(g => (object)g.Key, g => g.ToList());
        }

        public IConverter GetKeyConverter(object key)
        {
            if (!(key is DateTime))
                return new EmptyConverter();

            var date = (DateTime)key;
            // The schedule data covers just this one day, with its calendar day from the basic
            // cache and an empty personnel status list.
            return new DateInfoConverter(new ScheduleData(date, new Framework.Tools.Zeitraum(date), ts_evt.BasicCache.GetCalenderDay(date), new List<ts_DataPersStatus>()));
        }

        #endregion
    }
}
