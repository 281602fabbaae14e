/*
 * Exposes cost units under the "costunit." prefix with "Number", while "Description" and "Name"
 * both return the description. The "Production." sub-converter follows the unit's first linked
 * production and hands it to a ProductionConverter together with the unit's bookable period. The
 * field and sub-converter tables are static, case-insensitive and shared, and the parameterless
 * constructor wraps no record.
 */
using Jalbeno.Framework.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Payment
{
    public class CostUnitConverter : ConverterBase<ts_DataCostUnit>
    {
        private static readonly Dictionary<string, IConverterField> m_fields = new IConverterField[]
        {
            new DynamicConverterField<ts_DataCostUnit>("Number", (unit, setting) => unit.Number),
            new DynamicConverterField<ts_DataCostUnit>("Description", (unit, setting) => unit.Description),
            new DynamicConverterField<ts_DataCostUnit>("Name", (unit, setting) => unit.Description)
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null unit is handled here with a single-argument ProductionConverter, so only non-null
        /// units reach GetProductionConverter.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataCostUnit, IConverter>> m_subConverter =
            new Dictionary<string, Func<ts_DataCostUnit, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "Production.", a => a != null
                        ? GetProductionConverter(a) 
                        : new ProductionConverter(null as ts_DataProduction)
                }
            };

        [NotNull]
        private static IConverter GetProductionConverter([CanBeNull] ts_DataCostUnit costUnit)
        {
            if (costUnit == null)
                return new ProductionConverter(null as ts_DataProduction, ts_DateTime.BaseDatePeriod);

            // Only the first entry of Productions is used: if there are several, the rest are
            // ignored, and an empty collection yields an EmptyConverter.
            var costUnitProduction = costUnit.Productions.FirstOrDefault();

            if (costUnitProduction == null)
                return new EmptyConverter();

            // The unit's BookablePeriod is passed as the period, where the null case passes
            // ts_DateTime.BaseDatePeriod.
            return new ProductionConverter(costUnitProduction.Production, costUnit.BookablePeriod);
        }

        public override Dictionary<string, Func<ts_DataCostUnit, IConverter>> SubConverter => m_subConverter;
    
        public CostUnitConverter([CanBeNull] ts_DataCostUnit costUnit) 
            : base(costUnit)
        {}

        /// <summary>
        /// Casting null selects the single-record constructor instead of the list overload.
        /// </summary>
        public CostUnitConverter()
            : this((ts_DataCostUnit)null)
        { }

        public CostUnitConverter(IList<ts_DataCostUnit> costUnits) 
            : base(costUnits)
        {
        }

        public override string FieldNamePrefix => "costunit.";

        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
