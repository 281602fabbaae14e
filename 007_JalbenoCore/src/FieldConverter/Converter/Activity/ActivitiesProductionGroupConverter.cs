/*
 * Exposes an ActivitiesProductionGroup to field conversion without any fields of its own. Names
 * under the "production." key go to a ProductionConverter built from the group's production and
 * period. The "activities" child yields an ActivityConverter over the current item's activity
 * list. Both lookups are static and shared by all instances, while the child dictionary is built
 * anew on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Activity;
/// <summary>
/// Groups <see cref="ts_DataActivity"/> by <see cref="ts_DataProduction"/>
/// </summary>
[UsedImplicitly]
public class ActivitiesProductionGroupConverter : ConverterBase<ActivitiesProductionGroup>
{
    private static readonly Dictionary<string, IConverterField>                            ConverterFieldDictionary;
    private static readonly Dictionary<string, Func<ActivitiesProductionGroup, IConverter>> SubConverterDictionary;

    static ActivitiesProductionGroupConverter()
    {
        // Built from an empty array, so this dictionary starts empty; like the other lookups, it
        // matches keys without regard to case.
        ConverterFieldDictionary = Array.Empty<IConverterField>()
                                        .ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        SubConverterDictionary = new Dictionary<string, Func<ActivitiesProductionGroup, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "production.", GetProductionConverter }
        };
    }

    private static IConverter GetProductionConverter(ActivitiesProductionGroup? group)
    {
        // A null group still yields a ProductionConverter, with a null production and
        // ts_DateTime.BaseDatePeriod as its period.
        if (group == null)
        {
            return new ProductionConverter((ts_DataProduction)null!, ts_DateTime.BaseDatePeriod);
        }

        // The null-forgiving operators let a group with a null Production or Period pass those
        // nulls on unchanged.
        return new ProductionConverter(group.Production!, group.Period!);
    }

    public ActivitiesProductionGroupConverter(ActivitiesProductionGroup data) : base(data) { }

    public ActivitiesProductionGroupConverter(IList<ActivitiesProductionGroup>? data) : base(data) { }

    public ActivitiesProductionGroupConverter(IEnumerable<ActivitiesProductionGroup>? data) : base(data) { }

    public override string FieldNamePrefix => "group.";

    public override Dictionary<string, IConverterField> Fields
    {
        get { return ConverterFieldDictionary; }
    }

    public override Dictionary<string, Func<ActivitiesProductionGroup, IConverter>> SubConverter
    {
        get { return SubConverterDictionary; }
    }

    public override IDictionary<string, Func<IConverter>>? GetChildConverter()
    {
        // The lambda reads CurrentItem when it is invoked, not when this dictionary is built, so
        // it follows the item that is current at that moment; the cast makes the null case pick
        // the constructor taking a single ts_DataActivity.
        return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "activities", () => CurrentItem == default ? new ActivityConverter((ts_DataActivity?)null) : new ActivityConverter(CurrentItem.Activities) }
        };
    }
}
