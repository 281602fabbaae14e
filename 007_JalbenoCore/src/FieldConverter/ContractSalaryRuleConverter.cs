/*
 * Exposes a contract salary rule's values as named text fields under the "salaryRule." prefix and
 * hands nested "period." and "salaryLevel." names to child converters. Each field entry turns a
 * rule into a string, a formatted number or a boolean. The field and child-converter tables are
 * static and shared by every instance, and the constructors only pass one rule, a list or an array
 * to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter;

public class ContractSalaryRuleConverter : ConverterBase<ts_DataContractSalaryRules>
{
    /// <summary>
    /// Built once per type and keyed by field name, ignoring case. ToDictionary throws at type
    /// initialization if two entries share a name in that comparison. A missing SalaryValue becomes
    /// 0 through GetValueOrDefault.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
    {
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "period",
            (role, s) => role.EffectivPeriod.PrettyPrint("")),
        new DynamicNumberConverterField<ts_DataContractSalaryRules>(
                "fee",
                r => r.SalaryValue.GetValueOrDefault(),
                "N2"),
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "feeInWords",
            (r, s) => NumberToString.ConvertCurrency(r.SalaryValue.GetValueOrDefault())),
        new DynamicNumberConverterField<ts_DataContractSalaryRules>(
                "feeInContractCurrency",
                r => ((r.Contract.CurrencyRate ?? 1) * r.SalaryValue).GetValueOrDefault(),
                "N2"),
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "feeInContractCurrencyInWords",
            (r, s) => NumberToString.ConvertCurrency(((r.Contract.CurrencyRate ?? 1) * r.SalaryValue).GetValueOrDefault())),
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "feeSettlement",
            (r, s) => !r.SalaryPro.HasValue ? string.Empty :r.SalaryPro.Value.ConvertToString()),
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "unitText",
            (r, s) => r.UnitText),
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "note",
            (r, s) => r.Note),
        new DynamicConverterField<ts_DataContractSalaryRules>(
            "accountName",
            (r, s) => r.Account.Name),
        new DynamicBoolConverterField<ts_DataContractSalaryRules>(
            "HasSalary",
            r => r.HasSalary),
        new DynamicBoolConverterField<ts_DataContractSalaryRules>(
            "HasSalaryLevel",
            r =>r.SalaryLevelId.HasValue),
        new DynamicConverterField<ts_DataContractSalaryRules>("fromActivityNumber",
            (r, s) => r.NumberUnpaid.ToString()),
        new DynamicNumberConverterField<ts_DataContractSalaryRules>(
                "coverfee",
                r => 0.0,
                "N2")
            { Obsolete = new ObsoleteAttribute("Use fee and accountName") }
    }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Keys end with a dot and ignore case. Each entry builds a child converter from the current
    /// rule.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataContractSalaryRules, IConverter>> SubConverterLookup =
        new(StringComparer.OrdinalIgnoreCase)
        {
            { "period.", GetPeriodConverter },
            { "salaryLevel.", GetSalaryLevelConverter }
        };

    /// <summary>
    /// Picks the converter for salary-level fields in three cases.
    /// </summary>
    private static IConverter GetSalaryLevelConverter([CanBeNull] ts_DataContractSalaryRules csr)
    {
        // A null rule still yields a SalaryLevelConverter. The cast selects the constructor
        // overload that takes a rule.
        if (csr == null) return new SalaryLevelConverter((ts_DataContractSalaryRules)null);
        // A rule without a salary level gets an EmptyConverter. Otherwise the level is paired with
        // the rule's effective period, cast to the nullable period type the tuple constructor
        // expects.
        return csr.SalaryLevel != null
            ? new SalaryLevelConverter(Tuple.Create(csr.SalaryLevel, (Zeitraum?)csr.EffectivPeriod))
            : new EmptyConverter();
    }

    private static IConverter GetPeriodConverter([CanBeNull] ts_DataContractSalaryRules csr)
    {
        // A null rule maps to the default period value instead of a null converter.
        if (csr == null) return new PeriodConverter(default(Zeitraum));
        return new PeriodConverter(csr.EffectivPeriod);
    }

    public ContractSalaryRuleConverter([CanBeNull] ts_DataContractSalaryRules csr) : base(csr)
    {
    }

    public ContractSalaryRuleConverter(IList<ts_DataContractSalaryRules> csr) : base(csr)
    {
    }

    public ContractSalaryRuleConverter(ts_DataContractSalaryRules[] csrs) : base(csrs)
    {
    }

    public override string FieldNamePrefix => "salaryRule.";
    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    public override Dictionary<string, Func<ts_DataContractSalaryRules, IConverter>> SubConverter => SubConverterLookup;
}
