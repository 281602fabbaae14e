/*
 * Does for production cost records what the activity cost converter does for activities. Under the
 * "budget." prefix it offers "costvalue" from the projected costs and "CalculationValue", both
 * rendered with "N2", plus "note", and a "costtype." sub-converter for the record's cost type.
 * Both tables are filled once in the static constructor and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter.Payment
{
    public class CostProductionConverter : ConverterBase<ts_DataProductionCosts>
    {
        static CostProductionConverter()
        {
            // "N2" uses the current culture with group separators and two decimals, so 1234.5
            // becomes "1,234.50" under an English culture.
            FieldsLookup = new IConverterField[]
            {
                new DynamicNumberConverterField<ts_DataProductionCosts>("costvalue", c => c.ProjectedCosts, "N2"),
                new DynamicNumberConverterField<ts_DataProductionCosts>("CalculationValue", c => c.CalculationValue, "N2"),
                new DynamicConverterField<ts_DataProductionCosts>("note", (c, s) => c.Note),
            }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

            SubConverterLookup = new Dictionary<string, Func<ts_DataProductionCosts, IConverter>>()
            {
                { "costtype.", GetCostTypeConverter }
            };
        }

        /// <summary>
        /// There are three outcomes: a null record yields a CostTypeConverter over no record, a
        /// record with no Cost yields an EmptyConverter, and otherwise Cost itself is wrapped.
        /// </summary>
        private static IConverter GetCostTypeConverter(ts_DataProductionCosts costProduction)
        {
            if (costProduction == null)
                return new CostTypeConverter(null as ts_DataProductionCostType);

            if (costProduction.Cost == null)
                return new EmptyConverter();

            return new CostTypeConverter(costProduction.Cost);
        }

        public CostProductionConverter(ts_DataProductionCosts data)
            : base(data)
        {
        }

        public CostProductionConverter(IList<ts_DataProductionCosts> data)
            : base(data)
        {
        }

        public CostProductionConverter(IEnumerable<ts_DataProductionCosts> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "budget.";

        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        private static readonly Dictionary<string, Func<ts_DataProductionCosts, IConverter>> SubConverterLookup;
        public override Dictionary<string, Func<ts_DataProductionCosts, IConverter>> SubConverter => SubConverterLookup;
    }
}
