/*
 * Gives templates one comparison of a roster day: a single computed field states which side is
 * missing, and the "Old." and "New." sub-converters hand the remaining fields to a roster entry
 * converter for each side. Both lookup tables are static and ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Compares two states of a roster day: "CompareText" says whether a duty was added or
    /// deleted, "Old." and "New." give the fields of either state.
    /// </summary>
    public class RosterEntryCompareConverter : ConverterBase<RosterEntryCompareConverterData>
    {
        /// <summary>
        /// The only own field; every other name must go through the Old. or New. prefix or reach
        /// the converter's own InternalGetValue.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicConverterField<RosterEntryCompareConverterData>("CompareText", Resources.RosterEntryCompareConverter_CompareTextDescription, (data, sett, dict) => GetCompareText(data)),
        }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A field named like "Old.X" is answered by the converter built for the old day; each call
        /// builds a new converter from the current item.
        /// </summary>
        private static readonly Dictionary<string, Func<RosterEntryCompareConverterData, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<RosterEntryCompareConverterData, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                ["Old."] = data => GetEntryConverter(data?.OldEntry, data == null),
                ["New."] = data => GetEntryConverter(data?.NewEntry, data == null),
            };

        /// <summary>A missing comparison gives a converter over no day; a missing side gives an EmptyConverter.</summary>
        private static IConverter GetEntryConverter([CanBeNull] DutyDay entry, bool noData)
            => noData ? new RosterEntryConverter((DutyDay)null) : entry == null ? new EmptyConverter() : new RosterEntryConverter(entry);

        /// <summary>Empty when both states exist (the fields show the difference).</summary>
        private static string GetCompareText([CanBeNull] RosterEntryCompareConverterData data)
        {
            // This check must come first: with both sides missing, the next test would otherwise
            // report an added duty.
            if (data == null || (data.OldEntry == null && data.NewEntry == null))
                return Resources.RosterEntryCompareConverter_GetCompareText_BothDutiesAreMissing;
            // Old missing and new present means the duty was added, e.g. a day that only the new
            // roster has.
            if (data.OldEntry == null)
                return Resources.RosterEntryCompareConverter_GetCompareText_NewDutyAdded;
            if (data.NewEntry == null)
                return Resources.RosterEntryCompareConverter_GetCompareText_DutyWasDeleted;
            return string.Empty;
        }

        /// <summary>
        /// Only a single comparison or a list of them can be given, both possibly null.
        /// </summary>
        public RosterEntryCompareConverter([CanBeNull] RosterEntryCompareConverterData data) : base(data) { }

        public RosterEntryCompareConverter([CanBeNull] IList<RosterEntryCompareConverterData> data) : base(data) { }

        public override string FieldNamePrefix => "RosterEntryCompare.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<RosterEntryCompareConverterData, IConverter>> SubConverter => SubConverterLookup;
    }
}
