/*
 * Groups activities by weekday and always produces seven groups, keyed by the current culture's
 * abbreviated day names, even when a day has no activities. The key converter wraps the name
 * string in a dynamic converter that exposes it as a single Name field.
 */
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    public class ActivityGroupingDayOfWeek : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.DayOfWeek; }
        }

        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            var dict = new Dictionary<object, List<ts_DataActivity>>();

            // The two loops rotate the week so it begins at the culture's first day. With Monday
            // (1) as first day, the first loop adds Monday to Saturday and the second adds Sunday.
            var start = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            for (int i = start; i < 7; i++)
            {
                DayOfWeek day = (DayOfWeek)i;
                // Each day filters the full sequence again, so activities is enumerated seven
                // times. Dictionary.Add throws if the culture has two equal abbreviated names.
                dict.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(day), activities.Where(a => a.Date.DayOfWeek == day).ToList());
            }

            for (int i = 0; i < start; i++)
            {
                DayOfWeek day = (DayOfWeek)i;
                dict.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(day), activities.Where(a => a.Date.DayOfWeek == day).ToList());
            }

            return dict;
        }

        public IConverter GetKeyConverter(object key)
        {
            string name = key as string;
            if (key == null)
                return new EmptyConverter(string.Empty);
            // The Name field simply returns the key string itself.
            return new DynamicConverter<string>(name, string.Empty, null, new[]
            {
                new DynamicConverterField<string>("Name", string.Empty, (s, settings) => { return s; })
            });
        }

        #endregion
    }
}
