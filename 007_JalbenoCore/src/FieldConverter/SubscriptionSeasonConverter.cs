/*
 * Exposes the fields of a subscription record, and of its contact person through a nested
 * converter, to the converter framework. As in SubscriptionConverter, a static constructor builds
 * one field lookup and one prefix lookup per type. All instances share these, and the override
 * properties return them. The entries here are typed as string, enum, bool or number fields, and
 * most read through sub.SubscriptionMain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    // ReSharper disable once UnusedType.Global
    /// <summary>
    /// Provides Field and Subconverters for <see cref="ts_DataSubscription"/> data
    /// </summary>
    public class SubscriptionSeasonConverter : ConverterBase<ts_DataSubscription>
    {
        //Save the fields only once
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup;
        /// <summary>
        /// Holds only the "contactPerson." prefix, matched case-insensitively.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataSubscription, IConverter>> SubConverterLookup;

        static SubscriptionSeasonConverter()
        {
            // Names must be unique ignoring case, or ToDictionary throws while the type
            // initializes. subscriptionGroup uses ?. so a subscription without a group yields a
            // null name instead of failing. Number fields pass "0" as a third argument, and enum
            // fields pass null. regionCodes is read through a plain dynamic field, and stageRule
            // turns NumberOfPerformancesRules into text with ToString.
            m_fieldsLookup = new List<IConverterField>
            {
                new ConverterFields.DynamicStringConverterField<ts_DataSubscription>("name", sub => sub.Name),
                new ConverterFields.DynamicStringConverterField<ts_DataSubscription>("longName", sub => sub.LongName),
                new ConverterFields.DynamicStringConverterField<ts_DataSubscription>("shortName", sub => sub.Code),
                new ConverterFields.DynamicStringConverterField<ts_DataSubscription>("subscriptionGroup", sub => sub.SubscriptionMain.SubscriptionGroup?.Name),
                new ConverterFields.DynamicEnumConverterField<ts_DataSubscription>("weekDays", sub => sub.SubscriptionMain.WeekDays, null),
                new ConverterFields.DynamicEnumConverterField<ts_DataSubscription>("onPremiere", sub => sub.SubscriptionMain.OnPremiere, null),
                new ConverterFields.DynamicEnumConverterField<ts_DataSubscription>("onAfternoon", sub => sub.SubscriptionMain.TimeOfDayRule, null),
                new ConverterFields.DynamicBoolConverterField<ts_DataSubscription>("isChoiceSubscription", sub => sub.SubscriptionMain.IsChoiceSubscription),
                new ConverterFields.DynamicBoolConverterField<ts_DataSubscription>("noHoliday", sub => sub.SubscriptionMain.NotOnBankHolidays),
                new ConverterFields.DynamicBoolConverterField<ts_DataSubscription>("noSchoolHoliday", sub => sub.SubscriptionMain.NotInSchoolHoliday),
                new ConverterFields.DynamicNumberConverterField<ts_DataSubscription>("numberInSchoolHoliday", sub => sub.SubscriptionMain.NumberInSchoolHoliday, "0"),
                new ConverterFields.DynamicNumberConverterField<ts_DataSubscription>("daysBetween", sub => sub.SubscriptionMain.DaysBetween, "0"),
                new ConverterFields.DynamicNumberConverterField<ts_DataSubscription>("countPerformances", sub => sub.SubscriptionMain.CountPerformances, "0"),
                new ConverterFields.DynamicNumberConverterField<ts_DataSubscription>("numberOfSubscribers", sub => sub.Places, "0"),
                new ConverterFields.DynamicConverterField<ts_DataSubscription>("regionCodes", (sub, s) => sub.SubscriptionMain.RegionCodes),
                new ConverterFields.DynamicBoolConverterField<ts_DataSubscription>("isProductionsChoiceSubscription", sub => sub.SubscriptionMain.IsProductionsChoiceSubscription),
                new ConverterFields.DynamicStringConverterField<ts_DataSubscription>("stageRule", sub => sub.SubscriptionMain.NumberOfPerformancesRules.ToString()),
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            SubConverterLookup = new Dictionary<string, Func<ts_DataSubscription, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"contactPerson.", GetContactPersonConverter },
            };
        }

        /// <summary>
        /// Picks one of three results. A null subscription gets a ContactConverter built over a
        /// typed null. A subscription with no contact person gets an EmptyConverter. Any other
        /// subscription gets a ContactConverter over its person. Example: a subscription whose
        /// ContactPerson is null takes the second branch and never reaches ContactConverter.
        /// </summary>
        private static IConverter GetContactPersonConverter(ts_DataSubscription data)
        {
            // The cast fixes which ContactConverter constructor overload receives the null.
            if (data == null)
                return new ContactConverter((ts_DataPerson)null);
            if (data.ContactPerson == null)
                return new EmptyConverter();
            return new ContactConverter(data.ContactPerson);
        }

        #region Constructors

        /// <summary>
        /// Also reached from SubscriptionConverter.GetSubscriptionConverter, which may pass null
        /// here.
        /// </summary>
        public SubscriptionSeasonConverter([CanBeNull] ts_DataSubscription data) : base(data)
        {
        }

        /// <summary>
        /// This overload and the array one pass a batch of records straight to ConverterBase.
        /// </summary>
        public SubscriptionSeasonConverter(IList<ts_DataSubscription> data) : base(data)
        {
        }

        public SubscriptionSeasonConverter(ts_DataSubscription[] data) : base(data)
        {
        }

        #endregion

        #region Overrides of ConverterBase

        /// <summary>
        /// Matches the "subscription." key under which SubscriptionConverter hands work to this
        /// class.
        /// </summary>
        public override string FieldNamePrefix => "subscription.";

        /// <summary>
        /// Returns the shared static dictionary, so every instance gives back the same object.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        public override Dictionary<string, Func<ts_DataSubscription, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
