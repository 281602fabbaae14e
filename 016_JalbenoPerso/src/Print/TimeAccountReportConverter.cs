/*
 * Builds a three-level mail-merge converter chain. The top converter has no fields of its own and
 * only passes its rows to RowConverter through the "Rows" child. Each row exposes its weekly hours
 * and a contract sub-converter, and opens "Accounts" over its time account entries through
 * EntryConverter. Field names in every level match ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// The mail merge of the time account report ("TimeAccountReport."): the child "Rows" gives a contract a row
    /// ("row.": the weekly hours, "contract." the contract), whose child "Accounts" gives its accounts ("account.":
    /// name, annual, forward, before, current and sum).
    /// </summary>
    public class TimeAccountReportConverter : ConverterBase<TimeAccountReportData>
    {
        /// <summary>
        /// Empty field set: the top level contributes only its prefix and the Rows child.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDic = new IConverterField[0].ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        public TimeAccountReportConverter([CanBeNull] TimeAccountReportData data) : base(data)
        {
        }

        public override string FieldNamePrefix => "TimeAccountReport.";

        public override Dictionary<string, IConverterField> Fields => FieldsDic;

        /// <summary>
        /// CurrentItem is read with a null-conditional, so a converter without data hands null rows
        /// to RowConverter.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
            => new Dictionary<string, Func<IConverter>> { { "Rows", () => new RowConverter(CurrentItem?.Rows) } };

        private class RowConverter : ConverterBase<TimeAccountRow>
        {
            private static readonly Dictionary<string, IConverterField> RowFields = new IConverterField[]
            {
                new DynamicNumberConverterField<TimeAccountRow>("Weekly", d => d.Weekly, "N2"),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Keyed "contract.": the current row's contract is handed to a ContractConverter, so
            /// contract fields need no copies here.
            /// </summary>
            private static readonly Dictionary<string, Func<TimeAccountRow, IConverter>> RowSubConverter = new Dictionary<string, Func<TimeAccountRow, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                ["contract."] = d => new ContractConverter(d.Contract),
            };

            public RowConverter([CanBeNull] IEnumerable<TimeAccountRow> data) : base(data)
            {
            }

            public override string FieldNamePrefix => "row.";

            public override Dictionary<string, IConverterField> Fields => RowFields;

            public override Dictionary<string, Func<TimeAccountRow, IConverter>> SubConverter => RowSubConverter;

            /// <summary>
            /// Built from the row that is current when the child is requested, so each contract row
            /// gets its own accounts block.
            /// </summary>
            public override IDictionary<string, Func<IConverter>> GetChildConverter()
                => new Dictionary<string, Func<IConverter>> { { "Accounts", () => new EntryConverter(CurrentItem?.TimeAccountEntries) } };
        }

        private class EntryConverter : ConverterBase<TimeAccountEntry>
        {
            /// <summary>
            /// Name is null when an entry has no time account. The five numeric fields use format
            /// N2, so 7.5 prints as 7.50 with the culture's separator.
            /// </summary>
            private static readonly Dictionary<string, IConverterField> EntryFields = new IConverterField[]
            {
                new DynamicConverterField<TimeAccountEntry>("Name", "Name", (d, s) => d.TimeAccount?.Name),
                new DynamicNumberConverterField<TimeAccountEntry>("Annual", d => d.Annual, "N2"),
                new DynamicNumberConverterField<TimeAccountEntry>("Forward", d => d.Forward, "N2"),
                new DynamicNumberConverterField<TimeAccountEntry>("Before", d => d.Before, "N2"),
                new DynamicNumberConverterField<TimeAccountEntry>("Current", d => d.Current, "N2"),
                new DynamicNumberConverterField<TimeAccountEntry>("Sum", d => d.Sum, "N2"),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            public EntryConverter([CanBeNull] IEnumerable<TimeAccountEntry> data) : base(data)
            {
            }

            public override string FieldNamePrefix => "account.";

            public override Dictionary<string, IConverterField> Fields => EntryFields;
        }
    }
}
