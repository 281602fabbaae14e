/*
 * Exposes CostUnitGroup values as named text fields for the converter framework under the
 * "costunitgroup." prefix. Static field definitions format the cached totals and the currency
 * details. The "costunit." and "costcenter." prefixes hand off to converters for the group's cost
 * unit and cost center, and GetChildConverter lets callers descend into the group's positions,
 * either as they are or compacted. Null handling follows one pattern: a null group yields
 * converters over null data, while a group lacking a cost unit or cost center yields an
 * EmptyConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Payment
{
    public class CostUnitGroupConverter : ConverterBase<CostUnitGroup>
    {
        public CostUnitGroupConverter([CanBeNull] CostUnitGroup data) : base(data)
        {
        }

        public CostUnitGroupConverter([CanBeNull] IList<CostUnitGroup> data) : base(data)
        {
        }

        public CostUnitGroupConverter([CanBeNull] IEnumerable<CostUnitGroup> data) : base(data)
        {
        }

        /// <summary>
        /// Built once per type. ToDictionary throws if two field names collide, and with the
        /// case-insensitive comparer "sum" and "Sum" count as a collision. Sums use "N2", which
        /// gives two decimals with current-culture grouping, so 1234.5 shows as 1,234.50 in en-US.
        /// Transfer fields give an empty string when the transfer total is 0. Currency fields fall
        /// back to ts_evt's values when the group has no currency.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields = new IConverterField[]
        {
            new DynamicConverterField<CostUnitGroup>("sum",
                (g, s) => g.Sum.ToString("N2")),
            new DynamicConverterField<CostUnitGroup>("sumWord",
                (g, s) => NumberToString.ConvertCurrency(g.Sum)),
            new DynamicConverterField<CostUnitGroup>("transferSum",
                (g, s) => g.TransferSum != 0 ? g.TransferSum.ToString("N2") : string.Empty),
            new DynamicConverterField<CostUnitGroup>("TransferSumWord",
                (g, s) => g.TransferSum == 0 ? string.Empty : NumberToString.ConvertCurrency(g.TransferSum)),
            new DynamicConverterField<CostUnitGroup>("currencyName",
                (c, s) => (c.Currency != null) ? c.Currency.CurrencyName : ts_evt.CurrencyName),
            new DynamicConverterField<CostUnitGroup>("currencySymbol",
                (c, s) => (c.Currency != null) ? c.Currency.CurrencySymbol : ts_evt.CurrencySymbol),
            new DynamicConverterField<CostUnitGroup>("currencyISOCode",
                (c, s) => (c.Currency != null) ? c.Currency.CurrencyISOCode : ts_evt.CurrencyISOCode)
        }.ToDictionary((f) => f.Name, StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, System.Func<CostUnitGroup, IConverter>> m_subConverter =
            new Dictionary<string, System.Func<CostUnitGroup, IConverter>>
            {
                { "costunit.", CreateCostUnitConverter },
                { "costcenter.", CreateCostCenterConverter },
      };

        private static IConverter CreateCostCenterConverter(CostUnitGroup arg)
        {
            if (arg == null) return new CostCenterConverter((ts_DataCostCenter)null);
            if (arg.CostCenter == null) return new EmptyConverter();
            return new CostCenterConverter(arg.CostCenter);
        }

        private static IConverter CreateCostUnitConverter(CostUnitGroup arg)
        {
            if (arg == null) return new CostUnitConverter((ts_DataCostUnit)null);
            if (arg.CostUnit == null) return new EmptyConverter();
            return new CostUnitConverter(arg.CostUnit);
        }
        

        /// <inheritdoc />
        public override string FieldNamePrefix => "costunitgroup.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => m_fields;

        /// <inheritdoc />
        public override Dictionary<string, Func<CostUnitGroup, IConverter>> SubConverter => m_subConverter;

        /// <inheritdoc />
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // Factories read CurrentItem when invoked, not when this dictionary is built. The
            // "positions" factory needs the current group's Positions to be non-null, since Cast
            // throws on a null source.
            return
                new Dictionary<string, Func<IConverter>>(System.StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "positions", () =>
                        {
                            return CurrentItem == null ? new CashCommandPositionConverter((ICashCommandPosition)null) :
                                new CashCommandPositionConverter(
                                    CurrentItem.Positions.Cast<ICashCommandPosition>().ToList());
                        }
                    },
                    {
                        "compactpositions", () =>
                        {
                            // Passes the same positions through CreateCompactPositions with the
                            // flag from CashCommandConverter; the resulting list feeds the same
                            // position converter.
                            return CurrentItem == null
                                ? new CashCommandPositionConverter((ICashCommandPosition)null)
                                : new CashCommandPositionConverter(CurrentItem.Positions
                                    .CreateCompactPositions(CashCommandConverter
                                        .IgnoreDateAndDescriptionForCompactOutput).ToList());
                        }
                    }
                };
        }
    }
}
