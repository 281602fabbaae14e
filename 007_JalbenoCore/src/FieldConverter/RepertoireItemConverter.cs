/*
 * Maps a repertoire entry to named text fields for the converter framework. A static,
 * case-insensitive table turns each field name into a value read from the item. Further tables
 * hand the item's person, role and category on to their own converters. All three tables are
 * static and built once, so every instance shares them and only the data given to the constructor
 * differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class RepertoireItemConverter : ConverterBase<RepertoireItem>
    {
        /// <summary>
        /// Takes either a list of entries or a single entry, which may be null; both are passed
        /// unchanged to the base class.
        /// </summary>
        public RepertoireItemConverter(IList<RepertoireItem> repertoireData) : base(repertoireData)
        {
        }

        public RepertoireItemConverter([CanBeNull] RepertoireItem repertoireData) : base(repertoireData)
        {
        }

        public override string FieldNamePrefix => "repertoireentry.";

        /// <summary>
        /// Keys come from each field's Name and compare with OrdinalIgnoreCase, so "City" and
        /// "city" find the same entry. A duplicate name would make ToDictionary throw when the type
        /// is first used. The understudy position uses the .NET format string N2, two decimals with
        /// group separators, so 1234.5 becomes 1,234.50 in an English culture.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicDateTimeConverterField<RepertoireItem>(
                "lastperformancedate",
                r => r.LastPerformanceDate),
            new DynamicDateTimeConverterField<RepertoireItem>(
                "nextperformancedate",
                r => r.NextPerformanceDate),
            new DynamicConverterField<RepertoireItem>(
                "info",
                (item, setting) => item.Info),
            new DynamicConverterField<RepertoireItem>(
                "note",
                (item, setting) => item.Note),
            new DynamicConverterField<RepertoireItem>(
                "level",
                (item, setting) => item.Level),
            new DynamicConverterField<RepertoireItem>(
                "language",
                (item, setting) => item.Language),
            new DynamicConverterField<RepertoireItem>(
                "city",
                (item, setting) => item.City),
            new DynamicConverterField<RepertoireItem>(
                "knownby",
                (item, setting) => item.KnownBy),
            new DynamicNumberConverterField<RepertoireItem>(
                "understudyposition",
                item => item.UnderstudyPosition,
                "N2")
        }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// The single direct sub-converter always yields a ContactConverter: for a non-null item it
        /// passes r.Person even when that is null, unlike the "person." entry below, which falls
        /// back to EmptyConverter.
        /// </summary>
        private static readonly List<Func<RepertoireItem, IConverter>> DirectSubConverterLookup = new()
        {
            r => r == null ? new ContactConverter((Jalbeno.DataClasses.Personal.ts_DataPerson)null) : new ContactConverter(r.Person),
        };

        protected override List<Func<RepertoireItem, IConverter>> DirectSubConverter => DirectSubConverterLookup;

        /// <summary>
        /// Each prefix yields a converter for one part of the item in three cases: a null item
        /// gives the typed converter built with null, a present item whose part is missing gives an
        /// EmptyConverter, and otherwise the typed converter wraps the part; "type." reads
        /// Repertoire.BasicCastCategory, so a null Repertoire also gives EmptyConverter.
        /// </summary>
        private static readonly Dictionary<string, Func<RepertoireItem, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<RepertoireItem, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                ["role."] = a => a == null ? new RoleConverter((ts_DataRole)null) : a.Role != null ? new RoleConverter(a.Role) : new EmptyConverter(),
                ["person."] = a => a == null ? new ContactConverter((Jalbeno.DataClasses.Personal.ts_DataPerson)null) : a.Person != null ? new ContactConverter(a.Person) : new EmptyConverter(),
                ["type."] = a => a == null ? new RepertoireTypeConverter((ts_DataRepertoireCategory)null) : a.Repertoire?.BasicCastCategory != null ? new RepertoireTypeConverter(a.Repertoire?.BasicCastCategory) : new EmptyConverter(),
            };
        
        public override Dictionary<string, Func<RepertoireItem, IConverter>> SubConverter => SubConverterLookup;
    }
}
