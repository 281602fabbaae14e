/*
 * Exposes the fields of an activity-subscription link record to a converter framework, and hands
 * parts of the record to other converters. A static constructor builds two lookups once per type,
 * and every instance shares them. One lookup holds named fields that read values from the record.
 * The other maps name prefixes to factories that pass the record's subscription or activity to a
 * nested converter. The override properties return these shared lookups to ConverterBase, which
 * gets the data from one of three constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

// ReSharper disable once CheckNamespace
namespace Jalbeno.Core.FieldConverter
{
    // ReSharper disable once UnusedType.Global
    /// <summary>
    /// Provides Field and Subconverters for <see cref="ts_DataActivitySubscription"/> data
    /// </summary>
    public class SubscriptionConverter : ConverterBase<ts_DataActivitySubscription>
    {
        //Save the fields only once
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup;
        /// <summary>
        /// Maps a name prefix ending in a dot to a factory that builds a nested converter from the
        /// record. Keys compare case-insensitively, so "Activity." finds the same entry as
        /// "activity.".
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataActivitySubscription, IConverter>> SubConverterLookup;

        /// <summary>
        /// Runs once before the type is first used, so both lookups exist before any instance can
        /// return them.
        /// </summary>
        static SubscriptionConverter()
        {
            // Most entries are flat fields marked obsolete, each naming the path to use instead.
            // Each reads through sub.Subscription and turns the value into text with ToString.
            // ToDictionary keys them by Name, ignoring case, and throws if two names differ only
            // in case, so a new name must be unique that way. "CountSubscribers" and
            // "numberOfSubscribers" both read Places. Only "runningNumber" is not obsolete, and it
            // comes from GetRunningNumber rather than from the linked subscription.
            m_fieldsLookup = new List<IConverterField>()
            {
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("name", (sub, s) => sub.Subscription.Name){ Obsolete = new ObsoleteAttribute("use subscription.name")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("longName", (sub, s) => sub.Subscription.LongName){ Obsolete = new ObsoleteAttribute("use subscription.longName")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("shortName", (sub, s) => sub.Subscription.Code){ Obsolete = new ObsoleteAttribute("use subscription.code")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("runningNumber", (sub, s) => sub.GetRunningNumber().ToString()),
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("WeekDays", (sub, s) => sub.Subscription.SubscriptionMain.WeekDays.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.WeekDays")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("OnPremiere", (sub, s) => sub.Subscription.SubscriptionMain.OnPremiere.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.OnPremiere")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("OnAfternoon", (sub, s) => sub.Subscription.SubscriptionMain.TimeOfDayRule.ToString()) { Obsolete = new ObsoleteAttribute("use subscription.numberOfSubscribers") },
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("IsChoiceSubscription", (sub, s) => sub.Subscription.SubscriptionMain.IsChoiceSubscription.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.IsChoiceSubscription")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("NoHoliday", (sub, s) => sub.Subscription.SubscriptionMain.NotOnBankHolidays.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.NoHoliday")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("NoSchoolHoliday", (sub, s) => sub.Subscription.SubscriptionMain.NotInSchoolHoliday.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.NoSchoolHoliday")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("DaysBetween", (sub, s) => sub.Subscription.SubscriptionMain.DaysBetween.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.DaysBetween")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("CountPerformances", (sub, s) => sub.Subscription.SubscriptionMain.CountPerformances.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.CountPerformances")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("CountSubscribers", (sub, s) => sub.Subscription.Places.ToString()){ Obsolete = new ObsoleteAttribute("use numberOfSubscribers")},
                new ConverterFields.DynamicConverterField<ts_DataActivitySubscription>("numberOfSubscribers", (sub, s) => sub.Subscription.Places.ToString()){ Obsolete = new ObsoleteAttribute("use subscription.numberOfSubscribers")},
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            // Routes "subscription." to SubscriptionSeasonConverter and "activity." to
            // ActivityConverter.
            SubConverterLookup = new Dictionary<string, Func<ts_DataActivitySubscription, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"subscription.", GetSubscriptionConverter},
                {"activity.", GetActivityConverter },
            };
        }

        /// <summary>
        /// Builds the converter for the linked subscription. Both branches return a new converter,
        /// so a null record still yields an object, built over a null subscription.
        /// </summary>
        private static IConverter GetSubscriptionConverter(ts_DataActivitySubscription data)
        {
            // The cast gives the null a type, which fixes which constructor overload receives it.
            if (data == null)
                return new SubscriptionSeasonConverter((ts_DataSubscription)null);
            return new SubscriptionSeasonConverter(data.Subscription);
        }

        /// <summary>
        /// Same pattern as GetSubscriptionConverter, but for the linked activity.
        /// </summary>
        private static IConverter GetActivityConverter(ts_DataActivitySubscription data)
        {
            if (data == null)
                return new ActivityConverter((ts_DataActivity)null);
            return new ActivityConverter(data.Activity);
        }

        #region Constructors

        /// <summary>
        /// Wraps a single record, which may be null.
        /// </summary>
        public SubscriptionConverter([CanBeNull] ts_DataActivitySubscription data) : base(data)
        {
        }

        /// <summary>
        /// This overload and the array one take a batch of records and pass them unchanged to the
        /// base class.
        /// </summary>
        public SubscriptionConverter(IList<ts_DataActivitySubscription> data) : base(data)
        {
        }

        public SubscriptionConverter(ts_DataActivitySubscription[] data) : base(data)
        {
        }

        #endregion

        #region Overrides of ConverterBase

        /// <summary>
        /// Same prefix that SubscriptionSeasonConverter reports.
        /// </summary>
        public override string FieldNamePrefix => "subscription.";

        /// <summary>
        /// Returns the shared static dictionary, not a copy, so any change to it affects every
        /// instance.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        public override Dictionary<string, Func<ts_DataActivitySubscription, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
