/*
 * Exposes BudgetItemGroup values to the converter framework as named text fields (totals, totals
 * in words, currency data, payment type), with a sub converter for the budget item and child
 * converters for the positions, a compacted position list and the cost unit groups. The field and
 * sub converter tables are static and shared by all instances. The child converters are built on
 * each call and read CurrentItem only when invoked, so they follow whatever item is current at
 * that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Payment
{
  public class BudgetItemGroupConverter : ConverterBase<BudgetItemGroup>
  {
    private static readonly Dictionary<string, IConverterField> m_fields;
    private static readonly Dictionary<string, Func<BudgetItemGroup, IConverter>> m_subConverter;

    static BudgetItemGroupConverter()
    {
      // Field names match ignoring case. Amounts use the culture's N2 format, so 1234.5 shows as
      // 1,234.50 in en-US, and the tax percentage shows without decimals. A zero transfer sum
      // gives empty text for both its figure and its words. Without a currency on the group, the
      // three currency fields take their values from ts_evt. PaidPaymentType is empty for
      // transfers and names any other payment type.
      m_fields = new IConverterField[]
        {
          new DynamicConverterField<BudgetItemGroup> ("sum", (g,s) => g.Sum.ToString ("N2")),
          new DynamicConverterField<BudgetItemGroup> ("sumWithTax", (g, s) => g.SumWithTax.ToString ("N2")),
          new DynamicConverterField<BudgetItemGroup> ("sumTax", (g, s) => g.TaxSum.ToString ("N2")),
          new DynamicConverterField<BudgetItemGroup> ("taxPercentage", (g, s) => g.Tax.ToString ("N0")),
          new DynamicConverterField<BudgetItemGroup> ("sumWord", (g, s) =>NumberToString.ConvertCurrency (g.Sum)),

          new DynamicConverterField<BudgetItemGroup> ("transferSum", (g, s) => g.TransferSum != 0 ? g.TransferSum.ToString ("N2") : string.Empty),
          new DynamicConverterField<BudgetItemGroup> ("TransferSumWord", (g, s) => g.TransferSum == 0 ? string.Empty : NumberToString.ConvertCurrency (g.TransferSum)),

          new DynamicConverterField<BudgetItemGroup> ("currencyName", (c, s) => c.Currency != null ? c.Currency.CurrencyName : ts_evt.CurrencyName),
          new DynamicConverterField<BudgetItemGroup> ("currencySymbol", (c, s) => c.Currency != null ? c.Currency.CurrencySymbol : ts_evt.CurrencySymbol),
          new DynamicConverterField<BudgetItemGroup> ("currencyISOCode", (c, s) => c.Currency != null ? c.Currency.CurrencyISOCode : ts_evt.CurrencyISOCode),

          new DynamicConverterField<BudgetItemGroup> ("PaymentType", (g, s) => g.PaymentType.ConvertToString()),
          new DynamicConverterField<BudgetItemGroup> ("PaidPaymentType", (g, s) => g.PaymentType == PaymentType.Transfer ? string.Empty : g.PaymentType.ConvertToString()),
          
        }.ToDictionary (f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

      // Keyed by prefix with the default case-sensitive comparer, unlike the field table.
      m_subConverter = new Dictionary<string, Func<BudgetItemGroup, IConverter>>
        {
          {"budgetitem.", CreateBudgetItemConverter},
        };
    }

    private static IConverter CreateBudgetItemConverter ([CanBeNull] BudgetItemGroup arg)
    {
      // A null group still gets a BudgetItemConverter built for a null item, while a group without
      // a budget item gets an EmptyConverter.
      if (arg == null)
      {
        return new BudgetItemConverter ((ts_DataBudgetItem) null);
      }
      if (arg.BudgetItem == null)
      {
        return new EmptyConverter();
      }
      return new BudgetItemConverter (arg.BudgetItem);
    }

    public BudgetItemGroupConverter (IList<BudgetItemGroup> budgetItemGroups) : base (budgetItemGroups)
    {
    }

    public override string FieldNamePrefix
    {
      get
      {
        return "budgetitemgroup.";
      }
    }

    public override Dictionary<string, IConverterField> Fields {get { return m_fields; }}

    public override Dictionary<string, System.Func<BudgetItemGroup, IConverter>> SubConverter
    {
      get { return m_subConverter; }
    }

    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
      // A new case-insensitive table is made on each call. When CurrentItem is null, each factory
      // passes a null cast to the single-item type, which picks that constructor overload.
      return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
          {
            "positions", () =>
                         {
                           if (CurrentItem == null)
                           {
                             return new CashCommandPositionConverter((ICashCommandPosition) null);
                           }
                           return new CashCommandPositionConverter(CurrentItem.Positions);
                         }
          },
          {
            "compactPositions", () =>
                                {
                                  if (CurrentItem == null)
                                  {
                                    return new CashCommandPositionConverter ((ICashCommandPosition) null);
                                  }
                                  // Passes
                                  // CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput
                                  // to CreateCompactPositions and copies the result into a list.
                                  return new CashCommandPositionConverter (
                                    CurrentItem.Positions.CreateCompactPositions(CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput).ToList() );
                                }
          },
          {
            "costUnitGroups", () =>
              {
                if (CurrentItem == null)
                {
                  return new CostUnitGroupConverter ((CostUnitGroup) null);
                }
                // Reuses the group's cached CostUnitGroups, so repeated calls see the same
                // grouping.
                return new CostUnitGroupConverter (CurrentItem.CostUnitGroups);
              }
          },
        };
    }
  }
}
