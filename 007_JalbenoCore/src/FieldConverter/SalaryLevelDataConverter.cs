/*
 * Exposes salary level data entries as a template data source with the field prefix fee.: validity
 * dates and period, four rates, a note and a nested list of fee rules. The field table is built
 * once in the static constructor and shared. For the feeRules key, GetChildConverter supplies a
 * FeeRuleConverter over the current entry's fee rules.
 */
namespace Jalbeno.Core.FieldConverter;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

public class SalaryLevelDataConverter : ConverterBase<ts_DataSalaryLevelData>
{
    private static readonly Dictionary<string, IConverterField> m_fieldsLookup;

    static SalaryLevelDataConverter()
    {
        // Keys ignore case, so HourlyRate finds hourlyRate, and a duplicated name would make
        // ToDictionary throw while the type initializes. The four rates are given the format N2,
        // two decimal places, so 12.5 shows as 12.50 in a culture with a dot separator. For
        // feeRules, the last argument matches an object only when its Name is non-empty and equals
        // one of the given strings.
        m_fieldsLookup = new List<IConverterField>
            {
                new DynamicDateTimeConverterField<ts_DataSalaryLevelData>("validFrom",
                    sl => sl.ValidFrom),
                new DynamicDateTimeConverterField<ts_DataSalaryLevelData>("validTo",
                    sl => sl.ValidTo),
                new DynamicPeriodConverterField<ts_DataSalaryLevelData>("validPeriod",
                    (data, setting) => Tuple.Create(data.ValidPeriod, string.Empty)),
                new DynamicNumberConverterField<ts_DataSalaryLevelData>("hourlyRate", sl => sl.HourlyRate, "N2"),
                new DynamicNumberConverterField<ts_DataSalaryLevelData>("dailyRate", sl => sl.DailyRate, "N2"),
                new DynamicNumberConverterField<ts_DataSalaryLevelData>("monthlyRate", sl => sl.MonthlyRate, "N2"),
                new DynamicNumberConverterField<ts_DataSalaryLevelData>("serviceRate", sl => sl.ServiceRate, "N2"),
                new DynamicConverterField<ts_DataSalaryLevelData>("note", (data, setting) => data.Note),
                new DynamicListConverterField<ts_DataSalaryLevelData, FeeRule, FeeRuleConverter>
                    (
                    "feeRules",
                    data => data.FeeRuleSettings.FeeRules,
                    (data, rules) => new FeeRuleConverter(rules),
                    (data, strings) => !string.IsNullOrEmpty(data.Name) && data.Name.EqualsAny(strings)
                    )
            }
            .ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// data may be null, as SalaryLevelConverter passes when it has no current item.
    /// </summary>
    public SalaryLevelDataConverter([CanBeNull] ts_DataSalaryLevelData data) : base(data)
    {
    }

    /// <summary>
    /// A List argument binds to this overload rather than the IEnumerable one, because IList is the
    /// more specific type.
    /// </summary>
    public SalaryLevelDataConverter(IList<ts_DataSalaryLevelData> data) : base(data)
    {
    }

    public SalaryLevelDataConverter(IEnumerable<ts_DataSalaryLevelData> data) : base(data)
    {
    }
    
    /// <summary>
    /// With no current item, a FeeRuleConverter over one null rule is returned, the cast picking
    /// that constructor. Otherwise it covers the current entry's FeeRuleSettings.FeeRules, under
    /// the same key as the feeRules list field.
    /// </summary>
    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
        return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"feeRules", () => CurrentItem == null ? new FeeRuleConverter((FeeRule)null) : new FeeRuleConverter(CurrentItem.FeeRuleSettings.FeeRules)}
        };
    }

    public override string FieldNamePrefix => "fee.";
    public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
}
