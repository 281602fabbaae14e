/*
 * Exposes a YearMonthValueAndCorrection to the field converter framework under the prefix
 * "ymvac.". It offers numeric Value, Correction and Total fields taken from ValueAndCorrection and
 * formatted with "N2", plus a "yearmonth." sub-converter that passes YearMonth to a
 * YearMonthConverter. The static constructor builds both lookup tables once for all instances, and
 * the three constructors only forward a single item, a list or a sequence to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Rapport
{
    public class YearMonthValueAndCorrectionConverter : ConverterBase<YearMonthValueAndCorrection>
    {
        private static readonly Dictionary<string, IConverterField> m_fields;
        private static readonly Dictionary<string, Func<YearMonthValueAndCorrection, IConverter>> m_subConverter;
        static YearMonthValueAndCorrectionConverter()
        {
            // Lookup ignores case, so "VALUE" and "value" reach the same field; ToDictionary
            // throws if two entries share a name.
            m_fields = new IConverterField[] {
                new DynamicNumberConverterField<YearMonthValueAndCorrection>("Value", d => d.ValueAndCorrection.Values, "N2"),
                new DynamicNumberConverterField<YearMonthValueAndCorrection>("Correction", d => d.ValueAndCorrection.Correction, "N2"),
                new DynamicNumberConverterField<YearMonthValueAndCorrection>("Total", d => d.ValueAndCorrection.Total, "N2")
           }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            m_subConverter = new Dictionary<string, Func<YearMonthValueAndCorrection, IConverter>>(StringComparer.OrdinalIgnoreCase) {
                { "yearmonth.", data => new YearMonthConverter(data.YearMonth)},
            };
        }
        public YearMonthValueAndCorrectionConverter(YearMonthValueAndCorrection data) : base(data)
        { }

        public YearMonthValueAndCorrectionConverter([CanBeNull]IList<YearMonthValueAndCorrection> data) : base(data)
        { }

        public YearMonthValueAndCorrectionConverter([CanBeNull]IEnumerable<YearMonthValueAndCorrection> data) : base(data)
        { }


        public override string FieldNamePrefix => "ymvac.";

        public override Dictionary<string, IConverterField> Fields => m_fields;

        public override Dictionary<string, Func<YearMonthValueAndCorrection, IConverter>> SubConverter => m_subConverter;
    }
}
