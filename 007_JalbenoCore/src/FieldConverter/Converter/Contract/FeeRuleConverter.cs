/*
 * Exposes a FeeRule as formatted text fields, including a list field that wraps the rule's
 * activity types in ActivityTypeConverter. The static constructor builds the field table once for
 * every instance, and the three constructors accept one rule, a list or a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter.Contract;

public class FeeRuleConverter : ConverterBase<FeeRule>
{
    private static readonly Dictionary<string, IConverterField> FieldsLookup;
    public FeeRuleConverter(FeeRule data)
        : base(data)
    {
    }

    public FeeRuleConverter([NotNull] IList<FeeRule> data)
        : base(data)
    {
    }

    public FeeRuleConverter(IEnumerable<FeeRule> data)
        : base(data)
    {
    }
    static FeeRuleConverter()
    {
        // DaysOfWeekString joins each day's string form with ", ", so two days give something like
        // "Monday, Friday". The last delegate of ActivityTypes returns true for every entry it is
        // given.
        var list = new IConverterField[]
        {
            new DynamicConverterField<FeeRule>("Name", (rule, setting) => rule.Name),
            new DynamicNumberConverterField<FeeRule>("Minutes",  rule => rule.Minutes,"0" ),
            new DynamicNumberConverterField<FeeRule>("Fee",  rule => rule.Fee, "N2"),
            new DynamicNumberConverterField<FeeRule>("HourlyRate",  rule => rule.HourlyRate, "N2"),
            new DynamicNumberConverterField<FeeRule>("ActivityCount",  rule => rule.ActivityCount, "N2"),
            new DynamicConverterField<FeeRule>("DaysOfWeekString", (rule, setting) => rule.DaysOfWeek.JoinToString(", ", n => n.ConvertToString())),
            new DynamicListConverterField<FeeRule,ts_DataActivityType,ActivityTypeConverter>("ActivityTypes", rule =>rule.ActivityTypes,
                (rule, types) => new ActivityTypeConverter(types), (typ, strings) => true)
        };
        // Duplicate names, even ones that differ only in case, make ToDictionary throw during type
        // initialisation.
        FieldsLookup = list.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Ends with a dot, so field names are written after it as "rule.Name".
    /// </summary>
    public override string FieldNamePrefix => "rule.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
}
