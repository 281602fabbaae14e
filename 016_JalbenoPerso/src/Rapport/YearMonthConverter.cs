/*
 * Maps a YearMonth to merge fields, with a nested PeriodConverter for its dates. Both tables are
 * built once in the static constructor and shared by every instance. An empty month gives an empty
 * name and an empty Zeitraum without calling GetMonthName or GetZeitraum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// Exposes a month under the "yearmonth." prefix: year, month, its name and text, with the
    /// month's dates under "period.".
    /// </summary>
    public class YearMonthConverter : ConverterBase<YearMonth>
    {
        private static readonly Dictionary<string, IConverterField> m_fields;
        private static readonly Dictionary<string, Func<YearMonth, IConverter>> m_subConverter;
        static YearMonthConverter()
        {
            // Field names are looked up case-insensitively. Text is the month's own ToString.
            m_fields = new IConverterField[] {
                new DynamicNumberConverterField<YearMonth>("Year", d => d.Year),
                new DynamicNumberConverterField<YearMonth>("Month", d => d.Month),
                new DynamicStringConverterField<YearMonth>("MonthName", d => d.IsEmpty ? string.Empty : d.GetMonthName()),
                new DynamicStringConverterField<YearMonth>("Text", d => d.ToString())
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
            // Each lookup builds a new PeriodConverter over the month's Zeitraum. The "period."
            // key matches case-insensitively.
            m_subConverter = new Dictionary<string, Func<YearMonth, IConverter>>(StringComparer.OrdinalIgnoreCase) {
                { "period.", data => new PeriodConverter(data.IsEmpty ? new Zeitraum() : data.GetZeitraum()) },
            };
        }

        public YearMonthConverter(YearMonth data) : base(data)
        { }

        public override string FieldNamePrefix => "yearmonth.";

        public override Dictionary<string, IConverterField> Fields => m_fields;

        public override Dictionary<string, Func<YearMonth, IConverter>> SubConverter => m_subConverter;
    }
}
