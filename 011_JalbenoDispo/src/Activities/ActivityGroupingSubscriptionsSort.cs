/*
 * Groups activities for an activity list report by the main subscription above each link's
 * subscription type, ordering groups by the main subscription's Sort value and then by Name. The
 * dictionary from GetGroupedActivities holds subscription-type keys and, when free sale is
 * requested, one string key; GetKeyConverter tells the two apart by type.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Converter.Interfaces;
using System.Linq;

namespace Jalbeno.Dispo.Activities
{
	public class ActivityGroupingSubscriptionsSort : IActivityListGrouping
	{
		public ActivityGrouping Grouping
		{
			get { return ActivityGrouping.SubscriptionsSort; }
		}

		public Dictionary<object, List<ts_DataActivity>> GetGroupedActivities(IEnumerable<ts_DataActivity> activities, ActivityListReportSettings settings)
		{
            var grouped = activities.SelectMany(n => n.Subscriptions).GroupBy(n => n.Subscription.SubscriptionMain.MainSubscription);
			if (settings.ActivityFilter.Subscriptions != null)
                grouped = grouped.Where(n => settings.ActivityFilter.Subscriptions.Contains(n.Key));

			// Name breaks ties between groups with equal Sort values. ToDictionary cannot hit
			// duplicate keys here because GroupBy already made each key unique.
			var dic = grouped.OrderBy(n => n.Key.Sort).ThenBy(n => n.Key.Name).ToDictionary(n => (object) n.Key, n => n.Select(na => na.Activity).ToList());

			if (settings.ActivityFilter.WithFreeSale)
				dic.Add(Resources.ActivityGroupingSubscriptionsSort_GetGroupedActivities_FreeSaleHeader, activities.Where(a => a.Subscriptions.Count == 0).ToList());

			return dic;
		}

		public IConverter GetKeyConverter(object key)
		{
		    var subscriptionMain = key as ts_DataSubscriptionType;
			if (subscriptionMain == null)
			{
				// The free-sale header string is passed on as the converter's text; any other
				// non-subscription key, null included, gets an EmptyConverter with no arguments.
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
