/*
 * Resolves field names in the roster header and footer texts. Plain fields come from
 * FieldsDictionary. Names starting with "Department." or "Period." are handed to a sub-converter.
 * Both dictionaries are static and shared by every instance, so each converter differs only in the
 * RosterModel it wraps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// The fields of a printed duty roster's header and footer texts: the entry type and the departments' names, the
    /// first department ("Department.") and the period ("Period."). Names are matched case-insensitively.
    /// </summary>
    public class RosterModelConverter : ConverterBase<RosterModel>
    {
        /// <summary>
        /// A missing entry type or department list yields an empty string rather than null. Because
        /// ToDictionary throws on duplicate keys, adding a field whose name matches an existing one
        /// (ignoring case) would fail when the type is first used.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary = new IConverterField[]
        {
            new DynamicStringConverterField<RosterModel>("entryType", "Entry type of the roster", m => m.EntryType?.Name ?? string.Empty),
            new DynamicStringConverterField<RosterModel>("departments", "Names of the roster's departments", m => string.Join(", ", m.Departments?.Select(d => d.DutyRosterHeaderName) ?? Enumerable.Empty<string>())),
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// With no departments, or a null model, DepartmentConverter gets null. A missing period
        /// becomes a default-constructed Zeitraum.
        /// </summary>
        private static readonly Dictionary<string, Func<RosterModel, IConverter>> SubConverterDictionary = new(StringComparer.OrdinalIgnoreCase)
        {
            ["Department."] = m => new DepartmentConverter(m?.Departments?.FirstOrDefault()),
            ["Period."] = m => new PeriodConverter(m?.Period ?? new()),
        };

        public RosterModelConverter(RosterModel data) : base(data) { }

        public override string FieldNamePrefix => "roster.";

        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

        public override Dictionary<string, Func<RosterModel, IConverter>> SubConverter => SubConverterDictionary;
    }
}
