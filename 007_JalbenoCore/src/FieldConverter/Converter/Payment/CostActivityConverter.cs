/*
 * Turns activity cost records into named values under the "budget." prefix: "costvalue" reads the
 * projected costs and "CalculationValue" the calculation value, both formatted with "N2", and
 * "note" gives the note text. A "costtype." entry hands each record's cost type on to a
 * CostTypeConverter. The static constructor builds both lookup tables once, and every instance
 * returns those same shared dictionaries from Fields and SubConverter.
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
    public class CostActivityConverter : ConverterBase<ts_DataActivityCosts>
    {
        static CostActivityConverter()
        {
            // ToDictionary throws if two fields share a name, and with the case-insensitive
            // comparer "CostValue" and "costvalue" reach the same field.
            FieldsLookup = new IConverterField[]
            {
                new DynamicNumberConverterField<ts_DataActivityCosts>("costvalue", c => c.ProjectedCosts, "N2"),
                new DynamicNumberConverterField<ts_DataActivityCosts>("CalculationValue", c => c.CalculationValue, "N2"),
                new DynamicConverterField<ts_DataActivityCosts>("note", (c, s) => c.Note),
            }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

            // No comparer is passed here, so this key matches only in the exact case "costtype.".
            SubConverterLookup = new Dictionary<string, Func<ts_DataActivityCosts, IConverter>>()
            {
                { "costtype.", GetCostTypeConverter }
            };
        }

        /// <summary>
        /// A null activity gives a CostTypeConverter over no record, an activity without a cost
        /// type gives an EmptyConverter, and otherwise the converter wraps that cost type.
        /// </summary>
        private static IConverter GetCostTypeConverter(ts_DataActivityCosts costActivity)
        {
            if (costActivity == null)
                return new CostTypeConverter(null as ts_DataProductionCostType);

            if (costActivity.Cost == null)
                return new EmptyConverter();

            return new CostTypeConverter(costActivity.Cost);
        }

        public CostActivityConverter(ts_DataActivityCosts data)
            : base(data)
        {
        }

        public CostActivityConverter(IList<ts_DataActivityCosts> data)
            : base(data)
        {
        }

        public CostActivityConverter(IEnumerable<ts_DataActivityCosts> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "budget.";

        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        public override Dictionary<string, IConverterField> Fields =>  FieldsLookup;

        private static readonly Dictionary<string, Func<ts_DataActivityCosts, IConverter>> SubConverterLookup;
        public override Dictionary<string, Func<ts_DataActivityCosts, IConverter>> SubConverter => SubConverterLookup;
    }
}
