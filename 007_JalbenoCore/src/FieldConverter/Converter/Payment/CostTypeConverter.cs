/*
 * Turns a production cost type into values under the "costype." prefix: its name, two flags
 * derived from CostOrIncome, and three values written as numbers. No sub-converters are declared,
 * and the field table is built once by the static constructor and shared.
 */
using Jalbeno.DataClasses.Dispo;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter.Payment
{
    public class CostTypeConverter : ConverterBase<ts_DataProductionCostType>
    {
        static CostTypeConverter()
        {
            FieldsLookup = new IConverterField[]
            {
                new DynamicConverterField<ts_DataProductionCostType>("name", (c, s) => c?.Name),
                new DynamicBoolConverterField<ts_DataProductionCostType>("iscost", c => c.CostOrIncome == CostIncome.Costs),
                new DynamicBoolConverterField<ts_DataProductionCostType>("isincome", c => c.CostOrIncome == CostIncome.Income),
                new DynamicConverterField<ts_DataProductionCostType>("type", (c, s) => c.IsIncome.ToString("d")),
                new DynamicConverterField<ts_DataProductionCostType>("costorincome", (c, s) => c.CostOrIncome.ToString("d")),
                new DynamicConverterField<ts_DataProductionCostType>("costsper", (c, s) => c.ProPerformance.ToString("d"))
            }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);
        }

        public CostTypeConverter(ts_DataProductionCostType data)
            : base(data)
        {
        }

        public CostTypeConverter(IList<ts_DataProductionCostType> data)
            : base(data)
        {
        }

        public CostTypeConverter(IEnumerable<ts_DataProductionCostType> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "costype.";

        private static readonly Dictionary<string, IConverterField> FieldsLookup;
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
