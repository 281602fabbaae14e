/*
 * Exposes one subscription date entry to mail merge under the prefix "subscriptionDate.". Its own
 * fields are looked up by name without regard to case and computed from the entry on demand. Names
 * starting with one of four prefixes are handed to a nested converter that a factory builds for
 * the entry: the activity subscription, its subscription season, the activity, or the production.
 * The production factory prefers the entry's own production and falls back to the production of
 * the booked activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Subscriptions
{
    internal class SubscriptionActivityOrProductionConverter : ConverterBase<ISubscriptionProductionActivity>
	{
		private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
		{
			new DynamicStringConverterField<ISubscriptionProductionActivity>("MonthName", sub =>
			{
				// Entries without a year and month give empty text for both MonthName and Year
				// rather than a default value.
				if (!sub.YearMonth.HasValue)
					return string.Empty;
				return sub.YearMonth.Value.GetMonthName();
			}),
			new DynamicStringConverterField<ISubscriptionProductionActivity>("Year", sub =>
			{
				if (!sub.YearMonth.HasValue)
					return string.Empty;
				return sub.YearMonth.Value.Year.ToString();
			}),
			new DynamicBoolConverterField<ISubscriptionProductionActivity>("IsAlternate", sub =>
			{
				return sub.IsAlternate;
			}),
			new DynamicStringConverterField<ISubscriptionProductionActivity>("Note", sub =>
			{
				return sub.Note;
			}),
			new DynamicStringConverterField<ISubscriptionProductionActivity>("Messages", sub =>
			{
				return sub.Messages;
			}),
		}.ToDictionary(a=>a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Prefixes include their trailing dot and are matched without regard to case.
        /// </summary>
        private static readonly Dictionary<string, Func<ISubscriptionProductionActivity, IConverter>> m_subConverter = new Dictionary<string, Func<ISubscriptionProductionActivity, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"subscription.", GetSubscriptionConverter},
            {"subscriptionSeason.", GetSubscriptionSeasonConverter},
            {"activity.", GetActivityConverter},
            {"production.", GetProductionConverter},
        };

        private static IConverter GetActivityConverter(ISubscriptionProductionActivity data)
        {
            // Null data still yields an ActivityConverter, so the prefix keeps the same converter
            // type when there is no data. An entry with no activity subscription gets an
            // EmptyConverter instead.
            if (data == null)
                return new ActivityConverter((Jalbeno.DataClasses.Dispo.ts_DataActivity)null);
            if (data.ActivitySubscription == null)
                return new EmptyConverter();
            return new ActivityConverter(data.ActivitySubscription.Activity);
        }
        
        private static IConverter GetSubscriptionConverter(ISubscriptionProductionActivity data)
        {
            if (data == null)
                return new SubscriptionConverter((Jalbeno.DataClasses.Dispo.ts_DataActivitySubscription)null);
            return new SubscriptionConverter(data.ActivitySubscription);
        }

        private static IConverter GetWishProductionConverter(ISubscriptionProductionActivity data)
        {
            if (data == null)
                return new ProductionConverter(null);
            // Returning null here, rather than a converter, is what lets GetProductionConverter
            // tell a missing own production apart from missing data.
            if (data.Production == null)
                return null;
            return new ProductionConverter(data.Production);
        }

        private static IConverter GetProductionConverter(ISubscriptionProductionActivity data)
        {
            // GetWishProductionConverter returns null when the date has no production of its own,
            // so the activity's production is used instead.
            return GetWishProductionConverter(data) ?? new ProductionConverter(data?.ActivitySubscription?.Activity?.Production);
        }

        private static IConverter GetSubscriptionSeasonConverter(ISubscriptionProductionActivity data)
        {
	        if (data == null)
		        return new SubscriptionSeasonConverter((Jalbeno.DataClasses.Dispo.ts_DataSubscription)null);
	        return new SubscriptionSeasonConverter(data.Subscription);
        }

		public SubscriptionActivityOrProductionConverter([CanBeNull]ISubscriptionProductionActivity data)
			: base(data)
		{

		}

		public SubscriptionActivityOrProductionConverter(IList<ISubscriptionProductionActivity> data)
			: base(data)
		{
			
		}

		public override string FieldNamePrefix => "subscriptionDate.";

		public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

		public override Dictionary<string, Func<ISubscriptionProductionActivity, IConverter>> SubConverter => m_subConverter;
	}
}
