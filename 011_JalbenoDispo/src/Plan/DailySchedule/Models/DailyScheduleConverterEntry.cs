/*
 * Holds one immutable daily schedule entry: a date, an optional activity, an alternative text and
 * further activities, all set once in the constructor and read by DailyScheduleConverter.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Plan.DailySchedule.Models
{
    public class DailyScheduleConverterEntry
    {
        public DailyScheduleConverterEntry([CanBeNull]ts_DataActivity activity, DateTime date, string alternativeText, IList<ts_DataActivity>furtherActivities)
        {
            Activity = activity;
            Date = date;
            AlternativeText = alternativeText;
            FurtherActivities = furtherActivities;
        }
        /// <summary>
        /// A null activity makes DailyScheduleConverter use an empty sub-converter and allows
        /// person-status listing.
        /// </summary>
        [CanBeNull]
        public ts_DataActivity Activity { get; }

        public DateTime Date { get; }

        public string AlternativeText { get; }

        public IList<ts_DataActivity> FurtherActivities { get; }
    }
}
