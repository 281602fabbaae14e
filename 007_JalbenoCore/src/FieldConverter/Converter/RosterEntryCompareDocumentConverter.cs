/*
 * Exposes a roster-compare document to the field converter framework. It defines no fields of its
 * own and hands the "Department." and "Period." name prefixes to department and period converters.
 * It also offers a "RosterEntryCompare" child converter built over the document's list of compare
 * entries. The two lookup tables are static and shared by every instance, while the child table is
 * rebuilt on each call and reads CurrentItem only when its factory runs.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class RosterEntryCompareDocumentConverter : ConverterBase<RosterEntryCompareDocumentConverterData>
    {
        public RosterEntryCompareDocumentConverter(RosterEntryCompareDocumentConverterData data) : base(data)
        {
        }

        public override string FieldNamePrefix => "RosterEntryCompareDocument.";


        /// <summary>
        /// Left empty, so no field resolves directly on this converter; it uses the default
        /// case-sensitive comparer, which matters only once entries are added.
        /// </summary>
        private static readonly Dictionary<string,IConverterField> FieldsLookup= new Dictionary<string,IConverterField>();


        public override Dictionary<string,IConverterField> Fields => FieldsLookup;


        /// <summary>
        /// Keys compare case-insensitively, so "period." matches as well. A null document yields a
        /// DepartmentConverter over null, while a missing period is replaced by a default Zeitraum.
        /// </summary>
        private static readonly Dictionary<string, Func<RosterEntryCompareDocumentConverterData, IConverter>>
            SubConverterLookup = new Dictionary<string, Func<RosterEntryCompareDocumentConverterData, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "Department.",
                    data => new DepartmentConverter(data?.Department)
                },
                {
                    "Period.",
                    data => new PeriodConverter(data?.Period??new Framework.Tools.Zeitraum())
                }
            };

        public override Dictionary<string, Func<RosterEntryCompareDocumentConverterData, IConverter>> SubConverter =>
            SubConverterLookup;

        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // The cast on null selects the single-item constructor overload; otherwise the
            // document's List of entries is cast to IList, which picks the list overload.
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "RosterEntryCompare",
                    () => CurrentItem == null
                        ? new RosterEntryCompareConverter((RosterEntryCompareConverterData) null)
                        : new RosterEntryCompareConverter((IList<RosterEntryCompareConverterData>) CurrentItem.Data)
                }
            };
        }
    }
}
