/*
 * Renders an activity's subscriptions as text for a converter field, and names subscriptions as
 * the data to preload. The list comes from a delegate, by default the activity's Subscriptions, so
 * other subscription lists can be rendered under another field name. GetValue needs subscription
 * settings with inner settings of the matching type. It formats the list through
 * SubscriptionConverter and those settings. For public activity types it then adds the free-sale
 * text as the output style requires.
 */
using System;
using System.Collections.Generic;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class SubscriptionsConverterField : ConverterFieldBase<ts_DataActivity>
    {
        /// <summary>
        /// Selects the subscription list to render. It is called on every GetValue, and its result
        /// must not be null because Count is read right away.
        /// </summary>
        private readonly Func<ts_DataActivity,
                              IList<ts_DataActivitySubscription>> m_dataFunc;
        private readonly string m_name;

        public SubscriptionsConverterField()
                : this("subscriptions",
                       data => data.Subscriptions)
        {
        }

        public SubscriptionsConverterField(string name,
                                           Func<ts_DataActivity,
                                                   IList<ts_DataActivitySubscription>> dataFunc)
        {
            m_dataFunc = dataFunc;
            m_name = name;
        }

        public override string Name => m_name;

        public override string Description => Resources.SubscriptionsConverterField_Description;

        public override Type SettingsType => typeof(SubscriptionsConverterFieldSettings);

        public override PreloadSection? DataToPreload => PreloadSection.Subscriptions;

        public override string GetValue(ts_DataActivity data,
                                        IConverterFieldSetting parameter,
                                        IDictionary<string,
                                                object> settingsDictionary)
        {
            // Any other setting type, or inner settings of another type, returns an empty string
            // instead of failing.
            if (!(parameter is SubscriptionsConverterFieldSettings settings) ||
                !(settings.Settings is SubscriptionConvererFieldInnerSettings converterFieldSettings))
            {
                return string.Empty;
            }

            IList<ts_DataActivitySubscription> subscriptions = m_dataFunc(data);

            // With FreeSaleIfEmpty, an empty list on a public activity type returns only the
            // free-sale text and skips the converter. On a non-public type it goes on to the
            // normal formatting.
            if (subscriptions.Count == 0 && data.ActivityType.IsPublic &&
                converterFieldSettings.OutputStyle == SubscriptionOutputStyle.FreeSaleIfEmpty)
            {
                return Resources.SubscriptionsConverterField_FreeSaleText;
            }

            SubscriptionConverter converter = new SubscriptionConverter(subscriptions);
            string value = ConverterTools.GetValueViaConverterFieldSetting(settings,
                                                                           converter);
            // SubscriptionAndFreeSale adds the free-sale text to the formatted list for public
            // activity types. The two are joined by the localized "and" with a space on each side.
            if (converterFieldSettings.OutputStyle == SubscriptionOutputStyle.SubscriptionAndFreeSale &&
                data.ActivityType.IsPublic)
            {
                value = value.Add(Resources.SubscriptionsConverterField_FreeSaleText,
                                  " " + Resources.Subscriptions_And + " ");
            }

            return value;
        }
    }
}
