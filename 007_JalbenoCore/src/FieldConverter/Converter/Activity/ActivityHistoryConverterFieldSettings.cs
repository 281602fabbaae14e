/*
 * Settings for activity history fields. Each instance starts with fresh
 * HistoryConverterFieldInnerSettings and an empty list of content settings, while GetConverter
 * returns one HistoryConverter shared by all instances.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.History;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity;
public class ActivityHistoryConverterFieldSettings : ListConverterFieldSettingBase
{
    private static readonly HistoryConverter m_converter;

    static ActivityHistoryConverterFieldSettings()
    {
        // The shared converter is created once, with an empty name and no entry, and MoveNext is
        // then called on it, so every caller receives it in that state.
        m_converter = new HistoryConverter(string.Empty, (IHistoryEntry?)null);

        m_converter.MoveNext();
    }

    public ActivityHistoryConverterFieldSettings(FieldConverterParameters genSettings) : this()
    {
    }

    public ActivityHistoryConverterFieldSettings()
    {
        Settings     = new HistoryConverterFieldInnerSettings();
        ListSettings = new List<ConverterFieldContentSetting>();
    }

    public HistoryConverterFieldInnerSettings? XmlSettings
    {
        get => Settings as HistoryConverterFieldInnerSettings;
        set => Settings = value!;
    }

    protected override IConverter GetConverter()
    {
        return m_converter;
    }
}
