/*
 * Groups activities for an activity list report by the main subscription one level above each
 * link's subscription type, so links to different types that share one main subscription fall into
 * one group. GetGroupedActivities yields subscription-type keys plus an optional free-sale string
 * key, and GetKeyConverter turns each such key into a converter exposing its LongName, Name and
 * ShortName.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingSubscriptionsName : IActivityListGrouping
    {
        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.SubscriptionsName; }
        }

        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // Example: activity A is linked to X and Y, and B is linked to X, where X and Y share
            // main subscription M. This gives M:[A, A, B] before free sale is added.
            var grouped = activities.SelectMany(n => n.Subscriptions).GroupBy(n => n.Subscription.SubscriptionMain.MainSubscription);

            if (settings.ActivityFilter.Subscriptions != null)
                grouped = grouped.Where(n => settings.ActivityFilter.Subscriptions.Contains(n.Key));

            // Groups are sorted by the key's Name before the dictionary is filled, so the
            // free-sale entry is inserted after all sorted groups.
            var dic = grouped
                .OrderBy(n => n.Key.Name)
                .ToDictionary(n => (object)n.Key, n => n.Select(na => na.Activity).ToList());

            if (settings.ActivityFilter.WithFreeSale)
                dic.Add(Resources.ActivityGroupingSubscriptionsName_FeeSaleKey, activities.Where(a => a.Subscriptions.Count == 0).ToList());

            return dic;
        }

        public IConverter GetKeyConverter(object key)
        {
            var subscriptionMain = key as ts_DataSubscriptionType;
            if (subscriptionMain == null)
            {
                if (key is string)
                    return new EmptyConverter(key.ToString());
                return new EmptyConverter();
            }

            return new DynamicConverter<ts_DataSubscriptionType>(subscriptionMain, string.Empty, null, new List<IConverterField>
            {
                new DynamicConverterField<ts_DataSubscriptionType>("LongName", (a, sett) => a.LongName),
		new DynamicConverterField<ts_DataSubscriptionType>("Name", (a, sett) => a.Name),
		new DynamicConverterField<ts_DataSubscriptionType>("ShortName", (a, sett) => a.ShortName),
            });
        }
    }
}
