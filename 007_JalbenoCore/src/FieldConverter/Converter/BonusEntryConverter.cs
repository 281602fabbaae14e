/*
 * Exposes a single bonus roster entry to the field-converter framework through a table of named
 * fields and a table of prefix-keyed sub-converters. Both tables are built once in the static
 * constructor and shared by every instance, so instances only carry the data handed to the base
 * class. The fields render the bonus value, its date and an obsolete bonus type name. The
 * sub-converter factories hand off to cost unit and bonus converters. They keep a null entry apart
 * from an entry that merely lacks the related object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Converter for one or more bonus roster entries, selected by the base-class constructor
    /// overload used.
    /// </summary>
    public class BonusEntryConverter : ConverterBase<ts_DataBonusRosterData>
    {
        /// <summary>
        /// Shared by all instances and keyed case-insensitively, so "value", "Value" and "VALUE"
        /// find the same field.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookUp;
        private static readonly Dictionary<string, Func<ts_DataBonusRosterData, IConverter>> SubConverterDictionary;

        static BonusEntryConverter()
        {
            // ToDictionary throws at type initialisation if two fields share a name. "N2" is the
            // standard .NET two-decimal number format, so a value of 1234.5 renders as "1,234.50"
            // under an English culture. "d" is the short date pattern. The Type field returns null
            // when the entry has no BonusType and is marked obsolete in favour of the name field
            // reached through "bonus.".
            FieldsLookUp = new IConverterField[]
                           {
                               new DynamicNumberConverterField<ts_DataBonusRosterData>(
                                                                                       "Value",
                                                                                       Properties.Resources.BonusEntryConverter_ValueDescription,
                                                                                       (data) => data.BonusValue,
                                                                                       "N2"),
                               new DynamicDateTimeConverterField<ts_DataBonusRosterData>(
                                                                                         "Date",
                                                                                         Properties.Resources.BonusEntryConverter_DateDescription,
                                                                                         (data) => data.Date,
                                                                                         "d"),
                               new DynamicConverterField<ts_DataBonusRosterData>(
                                                                                         "Type",
                                                                                         Properties.Resources.BonusEntryConverter_TypeDescription,
                                                                                         (data, settings, dict) => data.BonusType?.Name)
                                   { Obsolete = new ObsoleteAttribute("Use bonus.name")}

                           }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            // Keys carry their trailing dot and are compared case-insensitively, so "Bonus." and
            // "bonus." select the same factory.
            SubConverterDictionary =
                new Dictionary<string, Func<ts_DataBonusRosterData, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    { "costUnit.",GetCostUnitConverter },
                    { "bonus.", GetBonusConverter }
                };
        }



        public BonusEntryConverter(ts_DataBonusRosterData data) : base(data)
        {
        }

        public BonusEntryConverter(IList<ts_DataBonusRosterData> data) : base(data)
        {
        }

        public BonusEntryConverter(IEnumerable<ts_DataBonusRosterData> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "BonusEntry.";

        /// <summary>
        /// Returns the shared static table, so any change to it is seen by every
        /// BonusEntryConverter.
        /// </summary>
        [NotNull]
        public override Dictionary<string, IConverterField> Fields => FieldsLookUp;

        /// <summary>
        /// A null entry yields a cost unit converter over null. An entry without a cost unit yields
        /// an EmptyConverter instead, so callers can tell the two cases apart.
        /// </summary>
        private static IConverter GetCostUnitConverter(ts_DataBonusRosterData bonus)
        {
            if (bonus == null)
            {
                return new Payment.CostUnitConverter((ts_DataCostUnit)null);
            }
            if (bonus.CostUnit == null)
            {
                return new EmptyConverter();
            }

            return new Payment.CostUnitConverter(bonus.CostUnit);
        }
        /// <summary>
        /// Same split as the cost unit factory: a null entry yields a bonus converter over null,
        /// while a missing BonusType yields an EmptyConverter.
        /// </summary>
        private static IConverter GetBonusConverter(ts_DataBonusRosterData bonus)
        {
            if (bonus == null)
            {
                return new BonusConverter((ts_DataBonus)null);
            }
            if (bonus.BonusType == null)
            {
                return new EmptyConverter();
            }

            return new BonusConverter(bonus.BonusType);
        }

        public override Dictionary<string, Func<ts_DataBonusRosterData, IConverter>> SubConverter => SubConverterDictionary;

       
    }
}
