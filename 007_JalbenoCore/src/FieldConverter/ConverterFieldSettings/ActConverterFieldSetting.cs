/*
 * Settings for an act list field. It wraps an ActConverterFieldInnerSetting as the base's Settings
 * object and supplies one ActConverter that every instance shares. The static constructor creates
 * that converter and advances it once, GetConverter hands it out, and Configure adds a default
 * content line when none is set.
 */
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings;

public class ActConverterFieldSetting : ListConverterFieldSettingBase
{
    static ActConverterFieldSetting()
    {
        // Created once per type with a null PerformancePart, so the converter is bound to no data
        // item. The single MoveNext runs before any instance can call GetConverter.
        s_converter = new ActConverter((PerformancePart)null);
        s_converter.MoveNext();
    }

    public ActConverterFieldSetting()
    {
        Settings = new ActConverterFieldInnerSetting();
        ListSettings = new List<ConverterFieldContentSetting>();
    }

    public ActConverterFieldInnerSetting XmlSetting
    {
        // Returns null when Settings holds another type, because the as-cast does not throw.
        get => Settings as ActConverterFieldInnerSetting;
        set => Settings = value;
    }

    protected override IConverter GetConverter()
    {
        return s_converter;
    }

    private static readonly ActConverter s_converter;

    public override void Configure()
    {
        // Configure accepts a null ListSettings and adds the default only to an empty list, so
        // lines already there are kept. For example, an empty list ends with one line of Order 5
        // that prints the Name path through [Value].
        if (ListSettings is null)
        {
            ListSettings = new List<ConverterFieldContentSetting>();
        }

        if (ListSettings.Count == 0)
        {
            ListSettings.Add(new ConverterFieldContentSetting
            {
                Order = 5,
                OutputFormat = "[Value]",
                OutputPath = "Name"
            });
        }
    }
}
