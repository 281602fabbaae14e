/*
 * Exposes a PeriodValueAndCorrection to the field converter framework under the prefix "pvac.". It
 * offers three numeric fields, Value, Correction and Total, read from ValueAndCorrection and
 * formatted with "N2", plus a "period." sub-converter that passes Period to a PeriodConverter.
 * Both tables are built once in the static constructor and shared by every instance, and the
 * single-item, list and sequence constructors only pass their data to ConverterBase.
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
    public class PeriodValueAndCorrectionConverter : ConverterBase<PeriodValueAndCorrection>
    {
        private static readonly Dictionary<string, IConverterField> m_fields;
        private static readonly Dictionary<string, Func<PeriodValueAndCorrection, IConverter>> m_subConverter;
        static PeriodValueAndCorrectionConverter()
        {
            // Field names compare case-insensitively, so "total" finds the Total field;
            // ToDictionary throws if two fields share a name.
            m_fields = new IConverterField[] {
                new DynamicNumberConverterField<PeriodValueAndCorrection>("Value", d => d.ValueAndCorrection.Values, "N2"),
                new DynamicNumberConverterField<PeriodValueAndCorrection>("Correction", d => d.ValueAndCorrection.Correction, "N2"),
                new DynamicNumberConverterField<PeriodValueAndCorrection>("Total", d => d.ValueAndCorrection.Total, "N2")
           }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            m_subConverter = new Dictionary<string, Func<PeriodValueAndCorrection, IConverter>>(StringComparer.OrdinalIgnoreCase) {
                { "period.", data => new PeriodConverter(data.Period)},
            };
        }
        public PeriodValueAndCorrectionConverter(PeriodValueAndCorrection data) : base(data)
        { }

        public PeriodValueAndCorrectionConverter([CanBeNull]IList<PeriodValueAndCorrection> data) : base(data)
        { }

        public PeriodValueAndCorrectionConverter([CanBeNull]IEnumerable<PeriodValueAndCorrection> data) : base(data)
        { }


        public override string FieldNamePrefix => "pvac.";

        public override Dictionary<string, IConverterField> Fields => m_fields;

        public override Dictionary<string, Func<PeriodValueAndCorrection, IConverter>> SubConverter => m_subConverter;
    }
}
