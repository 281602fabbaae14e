/*
 * Exposes a payment position's values as named fields for document output, and hands prefixed
 * lookups on to converters for its related objects. Field definitions sit in one static,
 * case-insensitive dictionary of lambdas that are evaluated per position. Sub-converters sit in a
 * second static dictionary that maps a prefix such as "cast." to a factory method. Each factory
 * takes the position and has three outcomes: a null position yields the target converter built on
 * null, a missing related object yields an EmptyConverter, and otherwise the related object is
 * wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Tables;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Core.FieldConverter.Converter.Payment;

/// <summary>
/// Only the constructors are per instance. They pass a single position, or a list or sequence of
/// positions, to ConverterBase, and everything else is read from the shared static tables.
/// </summary>
public class CashCommandPositionConverter : ConverterBase<ICashCommandPosition>
{
    public CashCommandPositionConverter([CanBeNull] ICashCommandPosition? position) : base(position)
    {
    }

    /// <summary>
    /// The IList overload sits beside the IEnumerable one, so C# overload resolution picks it for
    /// list arguments as the more specific type. Both only forward to base.
    /// </summary>
    public CashCommandPositionConverter (IList<ICashCommandPosition> positions) : base(positions)
    {
    }

    public CashCommandPositionConverter (IEnumerable<ICashCommandPosition> positions) : base(positions)
    {
    }

    public override string FieldNamePrefix => "position.";


    
    /// <summary>
    /// Built once and keyed ignoring case, so a duplicate name, even one differing only in case,
    /// makes ToDictionary throw during type initialization. Amount fields round CashValue *
    /// Quantity to two places with Math.Round's default banker's rounding. Each unit field yields 0
    /// unless ForeignCurrency matches its unit, and money also covers no currency: CashValue 12.5,
    /// Quantity 3 and unit Hours give cashValue and hours 37.50, while days, factor and money give
    /// 0. CashOrDutyValue takes DutyValue whenever DutyMark is non-empty. startDate turns the base
    /// period start into null, and the cast* fields need exactly one cast.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> m_fields = new List<IConverterField>
                                                                           {
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("pos", pos => pos.Sort, "0"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("quantity", pos => pos.Quantity),
                                                                               new DynamicNumberConverterField<ICashCommandPosition>("sumOfQuantity", "Anzahl, bei kompakter Ausgabe", pos => pos.SumOfQuantity),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("cashValue", "Auszahlungsbetragt (Wert * Anzahl) ", pos => Math.Round(pos.CashValue * pos.Quantity, 2), "N2"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("value", "Wert, unabhängig von der Einheit", pos => pos.CashValue, "N2"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("hours", "Wert, wenn Einheit Stunden", pos => pos.ForeignCurrency != null && pos.ForeignCurrency.CurrencyUnit == CurrencyUnit.Hours ? Math.Round(pos.CashValue * pos.Quantity, 2) : 0d, "N2"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("days", "Wert, wenn Einheit Tage", pos => pos.ForeignCurrency != null && pos.ForeignCurrency.CurrencyUnit == CurrencyUnit.Days ? Math.Round(pos.CashValue * pos.Quantity, 2) : 0d, "N2"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("hoursOrDays", "Wert, wenn Einheit Stunden oder Tage", pos => pos.ForeignCurrency != null && pos.ForeignCurrency.CurrencyUnit.EqualsAny(CurrencyUnit.Hours, CurrencyUnit.Days) ? Math.Round(pos.CashValue * pos.Quantity, 2) : 0d, "N2"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("factor", "Wert, wenn Einheit Factor", pos => pos.ForeignCurrency != null && pos.ForeignCurrency.CurrencyUnit == CurrencyUnit.Factor ? Math.Round(pos.CashValue * pos.Quantity, 2) : 0d, "N2"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("money", "Wert, wenn Einheit Währung", pos => pos.ForeignCurrency == null || pos.ForeignCurrency.CurrencyUnit == CurrencyUnit.Euro ? Math.Round(pos.CashValue * pos.Quantity, 2) : 0d, "N2"),

                                                                               new DynamicConverterField<ICashCommandPosition> ("description", "Positionstext", (pos, setting) => pos.Description),
                                                                               new DynamicConverterField<ICashCommandPosition> ("remark", (pos, setting) => pos.Remarks),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("taxValue", pos => pos.Tax == null ? 0f : pos.Tax.SalesTaxValue),

                                                                               new DynamicConverterField<ICashCommandPosition> ("paymentType", "Auszahlungstype", (pos, setting) => pos.PaymentType.ConvertToString ()),
                                                                               new DynamicConverterField<ICashCommandPosition> ("paidPaymentType", "Auszahlungstype, wenn nicht Überweiseung", (pos, setting) => pos.PaymentType == PaymentType.None ? string.Empty : pos.PaymentType.ConvertToString ()),
                                                                               new DynamicDateTimeConverterField<ICashCommandPosition> ("cashDate", string.Empty, cp => cp.ServiceDate, "d"),
                                                                               new DynamicDateTimeConverterField<ICashCommandPosition> ("startDate", string.Empty, cp => cp.StartDate == ts_DateTime.BaseDatePeriod.Start ? null : (DateTime?) cp.StartDate, "d"),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("dutyValue", "Nur für Abwesenheiten", pos => pos.DutyValue),
                                                                               new DynamicConverterField<ICashCommandPosition> ("dutyMark", "Nur für Abwesenheiten", (pos, setting) => pos.DutyMark),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("CashOrDutyValue", pos => string.IsNullOrEmpty (pos.DutyMark) ? Math.Round(pos.CashValue * pos.Quantity, 2) : pos.DutyValue, "N2"),

                                                                               new DynamicCastConverterField<ICashCommandPosition> ((pos, setting) => pos.Casts.Select (c => c.Cast), pos => null, "casts", Resources.CashCommandPositionConverter_Casts_Description),
                                                                               new DynamicNumberConverterField<ICashCommandPosition> ("castCount", pos => pos.Casts.Count, "0"),

                                                                               new DynamicConverterField<ICashCommandPosition>("currencyName", (c, s) => c.ForeignCurrency != null ? c.ForeignCurrency.CurrencyName : ts_evt.CurrencyName) { Obsolete = new ObsoleteAttribute("use currency"+ ". Es wird allerdings keine Standardwährung ausgegeben")},
                                                                               new DynamicConverterField<ICashCommandPosition>("currencySymbol", (c, s) => c.ForeignCurrency != null ? c.ForeignCurrency.CurrencySymbol : ts_evt.CurrencySymbol){ Obsolete = new ObsoleteAttribute("use currency" +".  Es wird allerdings keine Standardwährung ausgegeben")},
                                                                               new DynamicConverterField<ICashCommandPosition>("currencyISOCode", (c, s) => c.ForeignCurrency != null ? c.ForeignCurrency.CurrencyISOCode : ts_evt.CurrencyISOCode){ Obsolete = new ObsoleteAttribute("use currency" + ".  Es wird allerdings keine Standardwährung ausgegeben")},
                                                                               new DynamicDateTimeConverterField<ICashCommandPosition>("castDate", pos => pos.Casts.Count != 1 ? (DateTime?) null : pos.Casts[0].Cast.Activity.Date){ Obsolete = new ObsoleteAttribute("use cast.Activity.Date")},
                                                                               new DynamicConverterField<ICashCommandPosition>("castTitle", (pos, setting) => pos.Casts.Count == 1 ? pos.Casts[0].Cast.Activity.Title : string.Empty){Obsolete = new ObsoleteAttribute("use cast.Activity.Title")},
                                                                               new DynamicConverterField<ICashCommandPosition>("castRole", (pos, setting) => pos.Casts.Count == 1 ? pos.Casts[0].Cast.Role.Name : string.Empty){Obsolete = new ObsoleteAttribute("use cast.Role.Name")},

                                                                           }.ToDictionary (f => f.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns the same static dictionary to every instance, so a change made through this property
    /// is seen by all converters of this type.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields => m_fields;


    public override Dictionary<string, Func<ICashCommandPosition, IConverter>> SubConverter
        => m_subConverter;


    /// <summary>
    /// Keys are matched ignoring case, so "CashCommand." and "cashcommand." hit the same entry.
    /// Each value is a method group converted to Func and is invoked with the current position,
    /// which may be null.
    /// </summary>
    private static readonly Dictionary<string, Func<ICashCommandPosition, IConverter>> m_subConverter = 
        new Dictionary<string, Func<ICashCommandPosition, IConverter>> (StringComparer.OrdinalIgnoreCase)
        {
            { "costunit.", GetCostUnitConverter },
            { "costcenter.", GetCostCenterConverter },
            { "wagetype.", GetWageTypeConverter },
            { "CashCommand.", GetCashCommandConverter },
            { "BudgetItem.", CreateBudgetItemConverter },
            { "cast.", CreateCastConverter },
            { "currency.", CreateCurrencyConverter },
            { "contract.", CreateContract },
        };


    /// <summary>
    /// Cast data is forwarded only when the position has exactly one cast and that cast is set.
    /// Zero casts, or two or more, give an EmptyConverter, which matches the obsolete castTitle and
    /// castRole fields that also need exactly one.
    /// </summary>
    private static IConverter CreateCastConverter ([CanBeNull] ICashCommandPosition position)
    {
        if (position == null)
        {
            // The cast fixes which constructor receives the null, which a bare null literal leaves
            // open when several overloads take reference types. The contract, order and cost unit
            // factories use the same pattern.
            return new CastConverter ((ts_DataCast) null);
        }
        if (position.Casts.Count != 1 || position.Casts[0].Cast == null)
        {
            return new EmptyConverter ();
        }
        return new CastConverter (position.Casts[0].Cast);
    }

    /// <summary>
    /// Without a ForeignCurrency the result is an EmptyConverter, so currency lookups give no
    /// default currency, as the obsolete messages note. The obsolete currencyName, currencySymbol
    /// and currencyISOCode fields instead fall back to the ts_evt values.
    /// </summary>
    private static IConverter CreateCurrencyConverter ([CanBeNull] ICashCommandPosition position)
    {
        if (position == null)
        {
            return new CurrencyConverter (null);
        }
        if (position.ForeignCurrency == null)
        {
            return new EmptyConverter ();
        }
        return new CurrencyConverter (position.ForeignCurrency);
    }


    /// <summary>
    /// Looks up the contract that the order's person holds for the position's date. A missing order
    /// or no contract for that period both end in an EmptyConverter.
    /// </summary>
    private static IConverter CreateContract ([CanBeNull] ICashCommandPosition position)
    {
        if (position == null)
        {
            return new ContractConverter ((ts_DataContract) null);
        }

        // A position without an order gives an empty converter, as in GetCashCommandConverter.
        if (position.CashCommand == null)
        {
            return new EmptyConverter ();
        }

        // Without a service date, the contract is looked up on the cash date of the parent order.
        Zeitraum zr = new Zeitraum (position.ServiceDate ?? position.CashCommand.CashDate);
        ts_DataContract? dc = position.CashCommand.Person.GetContract (zr, false);
        // No contract for the period gives an EmptyConverter rather than a ContractConverter on
        // null; the null-built converter is used only for a null position.
        if (dc == null)
        {
            return new EmptyConverter ();
        }

        return new ContractConverter (dc);
    }


    /// <summary>
    /// Same split as the other factories: a null position gives a BudgetItemConverter on null, and
    /// a position without a budget item gives an EmptyConverter.
    /// </summary>
    private static IConverter CreateBudgetItemConverter ([CanBeNull] ICashCommandPosition arg)
    {
        if (arg == null)
        {
            return new BudgetItemConverter (null);
        }
        if (arg.BudgetItem == null)
        {
            return new EmptyConverter ();
        }
        return new BudgetItemConverter (arg.BudgetItem);
    }

    /// <summary>
    /// Supplies the parent order under the "CashCommand." prefix. A position whose CashCommand is
    /// null gives an EmptyConverter, the same check CreateContract makes first.
    /// </summary>
    private static IConverter GetCashCommandConverter ([CanBeNull] ICashCommandPosition arg)
    {
        if (arg == null)
        {
            return new CashCommandConverter ((ts_DataCashCommand) null);
        }
        if (arg.CashCommand == null)
        {
            return new EmptyConverter ();
        }
        return new CashCommandConverter (arg.CashCommand);
    }

    /// <summary>
    /// A missing wage type gives an EmptyConverter, and a null position gives a WageTypeConverter
    /// on null.
    /// </summary>
    private static IConverter GetWageTypeConverter ([CanBeNull] ICashCommandPosition arg)
    {
        if (arg == null)
        {
            return new WageTypeConverter (null);
        }
        if (arg.WageType == null)
        {
            return new EmptyConverter ();
        }
        return new WageTypeConverter (arg.WageType);
    }

    /// <summary>
    /// The cost center follows the same split between a null position and a missing value.
    /// </summary>
    private static IConverter GetCostCenterConverter ([CanBeNull] ICashCommandPosition arg)
    {
        if (arg == null)
        {
            return new CostCenterConverter (null);
        }
        if (arg.CostCenter == null)
        {
            return new EmptyConverter ();
        }
        return new CostCenterConverter (arg.CostCenter);
    }

    /// <summary>
    /// The cost unit is handled likewise, with the null cast to ts_DataCostUnit to select the
    /// constructor overload.
    /// </summary>
    private static IConverter GetCostUnitConverter ([CanBeNull] ICashCommandPosition arg)
    {
        if (arg == null)
        {
            return new CostUnitConverter ((ts_DataCostUnit) null);
        }
        if (arg.CostUnit == null)
        {
            return new EmptyConverter ();
        }
        return new CostUnitConverter (arg.CostUnit);
    }
}
