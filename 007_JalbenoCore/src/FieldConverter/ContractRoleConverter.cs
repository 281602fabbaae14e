/*
 * Exposes contract engagement records to a template field converter by wrapping each one, together
 * with its contract model, in a ContractEngagementConverterModel. Field names resolve through a
 * static, case-insensitive lookup of value extractors, and many entries are kept under Obsolete
 * markers that point to newer names. Names with a prefix such as "production." or "period." go to
 * sub-converters built from the current item. Each sub-converter builder handles a null model by
 * returning a converter over null, default or base data. Constructors only wrap their input and
 * pass it to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;
using Resources = Jalbeno.Core.Properties.Resources;

namespace Jalbeno.Core.FieldConverter;

/// <summary>
/// Supplies its lookups to ConverterBase through the overridden properties at the end. The lookups
/// are static and shared by every instance, so the only per-instance state is what the base class
/// holds.
/// </summary>
public class ContractRoleConverter : ConverterBase<ContractEngagementConverterModel>
{
    /// <summary>
    /// ToDictionary runs once, at type initialization, and throws on two names that differ only in
    /// case, so each new entry needs a name that is unique ignoring case. In budgetSum, a null
    /// Budget yields 0 through "?? 0d" instead of failing. The Fees entries that are called without
    /// a cost type keep rules of every cost type.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
    {
        new DynamicNumberConverterField<ContractEngagementConverterModel>("performanceCount", role => role.Data.VstAnzahl, "0"),
        new DynamicNumberConverterField<ContractEngagementConverterModel>("rehearselCount", role => role.Data.ProbenAnzahlBezahlt, "0"),
        new DynamicNumberConverterField<ContractEngagementConverterModel>("budgetSum", r => r.Data.Budget?.Sum(c => c.ProjectedCosts) ?? 0d, "N2"),
        new RoleContractActivityConverterField(),
        new RoleContractActivityConverterField("activitiesByCast", true),
        new ProductionCostsListConverterField<ContractEngagementConverterModel>("budgetEntries", role=>role.Data.Budget, (role,budgets)=>new CostProductionConverter(budgets),
            (budget,items)=>budget.Cost.Name.EqualsAnyIC(items)),
        new TotalFeeEngagementConverterField(),
        Fees("contractSalaryRules"),
        Fees("fees"),
        Fees("PerformanceFees", MaturityCostType.Vst),
        Fees("RehearsalFees", MaturityCostType.Probe),
        Fees("CoverFees", MaturityCostType.Cover),
        Fees("MiscellaneousCosts", MaturityCostType.Miscellaneous),
        Fees("Salaries", MaturityCostType.Salary),
        Fees("AccommodationCosts", MaturityCostType.Accommodation),
        Fees("TravelCosts", MaturityCostType.Travel),
        new RoleContractActivityConverterField("castedActivities", true){Obsolete = new ObsoleteAttribute("use activitiesByCast")},
        new DynamicConverterField<ContractEngagementConverterModel>("period", (role, s) => role.Data.GetPrittyPeriod()){Obsolete = new ObsoleteAttribute("use period.period")},
        new DynamicConverterField<ContractEngagementConverterModel>("playcast", (role, s) => role.Data.Name + " " + role.Data.Role.Production.Title){Obsolete = new ObsoleteAttribute("use production.title")},
        new DynamicConverterField<ContractEngagementConverterModel>("playlongcast", (role, s) => role.Data.Name + " " + role.Data.Role.Production.OriginalTitle){Obsolete = new ObsoleteAttribute("use production.originalTile")},
        new DynamicConverterField<ContractEngagementConverterModel>("production", (role, s) => role.Data.Role.Production.Title){Obsolete = new ObsoleteAttribute("use production.title")},
        new DynamicConverterField<ContractEngagementConverterModel>("playlong", (role, s) => role.Data.Role.Production.OriginalTitle){Obsolete = new ObsoleteAttribute("use production.originalTitle")},
        new DynamicConverterField<ContractEngagementConverterModel>("cast", (role, s) => role.Data.Name){Obsolete = new ObsoleteAttribute("use role.name")},
        new DynamicNumberConverterField<ContractEngagementConverterModel>("rehearsalFee", r => r.Data.GetFee(MaturityCostType.Probe))
        {
            Obsolete = new ObsoleteAttribute("use RehearsalFees.fee")
        },
        new DynamicNumberConverterField<ContractEngagementConverterModel>("rehearsalFeeInLocalCurrency", r => r.Data.GetFee(MaturityCostType.Probe,false))
        {
            Obsolete = new ObsoleteAttribute("use RehearsalFees.fee")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("rehearsalFeeraw", (r, s) => r.Data.GetFee(MaturityCostType.Probe).ToString())
        {
            Obsolete = new ObsoleteAttribute("use RehearsalFees.fee")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("feeraw", (r, s) => r.Data.GetFee(MaturityCostType.Vst).ToString())
        {
            Obsolete = new ObsoleteAttribute("use PerformanceFees.fee")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("coverFeeraw", (r, s) => r.Data.GetFee(MaturityCostType.Cover).ToString())
        {
            Obsolete = new ObsoleteAttribute("use CoverFees.fee")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("rehearsalFeeSettlement", (r, s) => GetFeeUnitText(r, MaturityCostType.Probe))
        {
            Obsolete = new ObsoleteAttribute("use RehearsalFees.feeSettlement")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("rehearsalFeeWord", (r, s) => r.Data.GetFee(MaturityCostType.Probe).ConvertCurrency())
        {
            Obsolete = new ObsoleteAttribute("use RehearsalFees.feeInWords")
        },
        new DynamicNumberConverterField<ContractEngagementConverterModel>("coverFee", r => r.Data.GetFee(MaturityCostType.Cover))
        {
            Obsolete = new ObsoleteAttribute("use CoverFees.fee")
        },
        new DynamicNumberConverterField<ContractEngagementConverterModel>("coverFeeInLocalCurrency", r => r.Data.GetFee(MaturityCostType.Cover,false))
        {
            Obsolete = new ObsoleteAttribute("use CoverFees.fee")
        },
        new DynamicNumberConverterField<ContractEngagementConverterModel>("fee", r => r.Data.GetFee(MaturityCostType.Vst))
        {
            Obsolete = new ObsoleteAttribute("use PerformanceFees.fee")
        },
        new DynamicNumberConverterField<ContractEngagementConverterModel>("bonusFee", r => r.Data.GetFee(MaturityCostType.Special))
        {
            Obsolete = new ObsoleteAttribute("use Contract ...")
        },
        new DynamicNumberConverterField<ContractEngagementConverterModel>("feeInLocalCurrency", r => r.Data.GetFee(MaturityCostType.Vst,false))
        {
            Obsolete = new ObsoleteAttribute("use PerformanceFees.fee")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("feeSettlement", (r, s) => GetFeeUnitText(r, MaturityCostType.Vst))
        {
            Obsolete = new ObsoleteAttribute("use PerformanceFees.feeSettlement")
        },
        new DynamicConverterField<ContractEngagementConverterModel>("feeWord", (r, s) => r.Data.GetFee(MaturityCostType.Vst).ConvertCurrency())
        {
            Obsolete = new ObsoleteAttribute("use PerformanceFees.feeInWords")
        },
                new DynamicConverterField<ContractEngagementConverterModel>("FeeComment",Resources.ContractRoleConverter_ContractRoleConverter_FeeComment_Description, (role, s) => role.Data.ContractSalaryRules.FirstOrDefault(n => n.CostType == MaturityCostType.Vst)?.Note){Obsolete=new ObsoleteAttribute("use PerformanceFees:[note]")},
        new DynamicConverterField<ContractEngagementConverterModel>("RehearsalFeeComment",Resources.ContractRoleConverter_ContractRoleConverter_RehearsalFeeComment_Description, (role, s) => role.Data.ContractSalaryRules.FirstOrDefault(n => n.CostType == MaturityCostType.Probe)?.Note){Obsolete=new ObsoleteAttribute("use RehearsalFees:[note]")},
        new DynamicConverterField<ContractEngagementConverterModel>("premiereDate", (role, s) => role.Data.Role.Production.Premiere?.Date.ToString(s.Pattern.IsNullOrEmpty()?"d":s.Pattern) ?? string.Empty){Obsolete = new ObsoleteAttribute("use production....")},
        new DynamicConverterField<ContractEngagementConverterModel>("premiereStage", (role, s) => role.Data.Role.Production.Premiere?.Stage.ToString(s.Pattern) ?? string.Empty){Obsolete = new ObsoleteAttribute("use production....")},
        new DynamicConverterField<ContractEngagementConverterModel>("rehearsalStart", (role, s) => role.Data.Role.Production.GetActivitiesByPeriod(role.Data.Period).FirstRehearsal?.Date.Date.ToString(s.Pattern.IsNullOrEmpty()?"d":s.Pattern) ?? string.Empty){Obsolete = new ObsoleteAttribute("use production....")},
    }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// A new dictionary is built on each call. The "timeFlows" factory reads CurrentItem only when
    /// it is invoked, not when the dictionary is created, so it sees whichever item is current at
    /// that moment.
    /// </summary>
    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
        return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            ["timeFlows"] = () =>
            {
                // The null-conditional chain covers three cases: no current item, an item with no
                // Data, and no effective production. All three fall through to a converter built
                // over a default, null time flow instead of throwing. When a production exists,
                // its time flows are passed in ascending Position order.
                if (CurrentItem?.Data?.EffectiveProduction != null)
                    return new ProductionWorkVersionConverter(CurrentItem.Data.EffectiveProduction.ProductionTimeFlows.OrderBy(n => n.Position));
                else
                    return new ProductionWorkVersionConverter(default(ts_DataProductionTimeFlow));
        }
        };
    }

    /// <summary>
    /// Builds a list field over the engagement's salary rules, keeping only those where
    /// HasSalaryOrSalaryLevel is true. The nested converter then narrows them to costType when one
    /// is given. For example, Fees("RehearsalFees", MaturityCostType.Probe) keeps only the Probe
    /// rules, while Fees("fees") keeps them all. Items are selected by matching each rule's
    /// Account.Code against the field arguments with EqualsAnyIC.
    /// </summary>
    private static IConverterField Fees(string name, MaturityCostType? costType=null)
    {
        // costType is captured per call, so each Fees entry keeps its own filter. A null value
        // makes "!costType.HasValue" true for every rule.
        return new DynamicListConverterField<ContractEngagementConverterModel, ts_DataContractSalaryRules, ContractSalaryRuleConverter>(name,
            roleContract => roleContract.Data.ContractSalaryRules.Where(r => r.HasSalaryOrSalaryLevel),
            (roleContract, rules) => new ContractSalaryRuleConverter(rules.Where(n => !costType.HasValue || n.CostType == costType.Value).ToList()), 
            (rule, s) => rule.Account.Code.EqualsAnyIC(s));
    }

    /// <summary>
    /// Used by the obsolete feeSettlement and rehearsalFeeSettlement fields. It passes the fee unit
    /// that the engagement reports for costType, together with that same costType, to
    /// GetPaymentTypeText.
    /// </summary>
    public static string GetFeeUnitText(ContractEngagementConverterModel contractRole,MaturityCostType costType)
    {
        return ts_DataContractSalaryRules.GetPaymentTypeText(contractRole.Data.GetFeeUnit(costType), costType);
    }

    /// <summary>
    /// These converters are applied without a field prefix. Here GetRoleConverter turns a missing
    /// role into an EmptyConverter, unlike the "role." entry in SubConverterLookup.
    /// </summary>
    private static readonly List<Func<ContractEngagementConverterModel,IConverter>> DirectSubConverterList = new()
    {
        GetRoleConverter
    };

    /// <summary>
    /// Keys end with a dot and match case-insensitively. The "role." entry always returns a
    /// RoleConverter, even when Role is null, whereas GetRoleConverter returns an EmptyConverter in
    /// that case.
    /// </summary>
    private static readonly Dictionary<string, Func<ContractEngagementConverterModel,IConverter>> SubConverterLookup = new(StringComparer.OrdinalIgnoreCase)
    {
        {"production.", GetProductionConverter},
        {"period.", GetPeriodConverter},
        {"salaryLevel.", GetSalaryLevelConverter},
        {"costUnit.", GetCostUnitConverter},
        {"role.", r => r==null?new RoleConverter((ts_DataRole)null):new RoleConverter(r.Data.Role)},
    };
    private static IConverter GetSalaryLevelConverter(ContractEngagementConverterModel roleContract)
    {
        // The cast to the tuple type selects the intended SalaryLevelConverter constructor
        // overload; a bare null would not tell the overloads apart.
        if (roleContract == null)
            return new SalaryLevelConverter((Tuple<ts_DataSalaryLevel, Zeitraum?>)null);
        return new SalaryLevelConverter(roleContract.Data);
    }
    private static IConverter GetCostUnitConverter(ContractEngagementConverterModel roleContract)
    {
        // The typed null cast picks the CostUnitConverter overload that takes a ts_DataCostUnit.
        if (roleContract == null)
            return new CostUnitConverter((ts_DataCostUnit)null);
        // Resolves the cost unit that applies for the engagement's own Period, not for an
        // arbitrary date.
        return new CostUnitConverter(roleContract.Data.GetEffectivCostUnit(roleContract.Data.Period));
    }
    private static IConverter GetPeriodConverter(ContractEngagementConverterModel role)
    {
        // With no model, the converter receives the default period value.
        if(role == null)
            return new PeriodConverter(default);
        return new PeriodConverter(role.Data.Period);
    }
    private static IConverter GetProductionConverter(ContractEngagementConverterModel role)
    {
        // With no model, a null production is paired with ts_DateTime.BaseDatePeriod so the
        // converter still has a period to work with.
        if(role == null)
            return new ProductionConverter(null,ts_DateTime.BaseDatePeriod);
        // The role's production takes precedence over the engagement's own Production. Both are
        // paired with the engagement's Period.
        if(role.Data.Role != null && role.Data.Role.Production != null)
            return new ProductionConverter(role.Data.Role.Production, role.Data.Period);
        if(role.Data.Production != null)
            return new ProductionConverter(role.Data.Production, role.Data.Period);
        // Reached only when the model exists but neither the role nor the engagement has a
        // production.
        return new EmptyConverter();
    }

    private static IConverter GetRoleConverter(ContractEngagementConverterModel data)
    {
        // The typed null cast selects the RoleConverter overload that takes a ts_DataRole.
        if (data == null)
            return new RoleConverter((ts_DataRole)null);
        if (data.Data.Role != null)
            return new RoleConverter(data.Data.Role);
        // A model without a role gets an EmptyConverter that is given the same "role." string used
        // as FieldNamePrefix.
        return new EmptyConverter(string.Empty, "role.");
    }

    /// <summary>
    /// Pairs a single engagement with its contract model before handing it to the base class.
    /// </summary>
    public ContractRoleConverter(ContractConverterModel contractConverterModel, ts_DataContractEngagement data) : base(new ContractEngagementConverterModel(contractConverterModel,data))
    {
    }

    /// <summary>
    /// Each engagement is paired with the same contract model. Select throws ArgumentNullException
    /// at construction if data is null.
    /// </summary>
    public ContractRoleConverter(ContractConverterModel contractConverterModel, IEnumerable<ts_DataContractEngagement> data) : base(data.Select(n => new ContractEngagementConverterModel(contractConverterModel, n)))
    {
    }

    public ContractRoleConverter(IEnumerable<ContractEngagementConverterModel> data) : base(data)
    {}
    public ContractRoleConverter(ContractEngagementConverterModel data) : base(data)
    {}
    /// <summary>
    /// Same string as the "role." key in SubConverterLookup and the one passed to EmptyConverter in
    /// GetRoleConverter.
    /// </summary>
    public override string FieldNamePrefix => "role.";
    /// <summary>
    /// Returns the shared static dictionary, so any change made through this property affects every
    /// instance.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    protected override List<Func<ContractEngagementConverterModel, IConverter>> DirectSubConverter => DirectSubConverterList;

    /// <summary>
    /// Returns the shared static prefix lookup; it is not copied per instance.
    /// </summary>
    public override Dictionary<string, Func<ContractEngagementConverterModel, IConverter>> SubConverter => SubConverterLookup;
}
