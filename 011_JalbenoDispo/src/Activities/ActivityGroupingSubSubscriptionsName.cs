/*
 * Sorts activities into groups keyed by the subscription type of each of their subscription links,
 * for an activity list report, and supplies a converter that exposes a key's names.
 * GetGroupedActivities builds the dictionary whose keys are later passed one by one to
 * GetKeyConverter. Those keys are either subscription-type objects or the free-sale text string,
 * and GetKeyConverter branches on exactly that difference.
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
    public class ActivityGroupingSubSubscriptionsName : IActivityListGrouping
    {
        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.SubSubscriptionsName; }
        }

        public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
        {
            // An activity with links to types X and Y lands in both groups, and an activity linked
            // twice to X appears twice in X's list.
            var grouped = activities.SelectMany(n => n.Subscriptions).GroupBy(n => n.Subscription.SubscriptionMain);

            if (settings.ActivityFilter.Subscriptions != null)
                grouped = grouped.Where(n => settings.ActivityFilter.Subscriptions.Contains(n.Key));

            var dic = grouped
                .OrderBy(n => n.Key.Name)
                .ToDictionary(n => (object)n.Key, n => n.Select(na => na.Activity).ToList());

            // Activities without any links get their own entry under a resource string key; the
            // type filter above does not apply to them.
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
