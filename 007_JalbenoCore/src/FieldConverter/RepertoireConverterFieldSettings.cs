/*
 * Provides the editable settings for the repertoire field. RepertoireConverterFieldSettings stores
 * a RepertoireConverterFieldInnerSettings in the base Settings slot and supplies one shared
 * RepertoireItemConverter as its converter. Its Configure method fills in a default list layout
 * that prints each entry's role name. RepertoireConverterFieldInnerSettings holds the filter,
 * grouping and sorting options that RepertoireConverterField reads when it renders.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter;

public class RepertoireConverterFieldSettings : ListConverterFieldSettingBase
{
    /// <summary>
    /// A single converter over a null item is built once in the static constructor and moved once
    /// with MoveNext. Every settings instance returns this same object from GetConverter.
    /// </summary>
    private static readonly RepertoireItemConverter Converter;

    static RepertoireConverterFieldSettings()
    {
        Converter = new RepertoireItemConverter((RepertoireItem?)null);
        Converter.MoveNext();
    }

    [UsedImplicitly]
    public RepertoireConverterFieldSettings()
    {
        XmlSettings = new RepertoireConverterFieldInnerSettings();
    }

    /// <summary>
    /// Typed view of the base Settings slot. If Settings holds another type, the getter returns
    /// null.
    /// </summary>
    public RepertoireConverterFieldInnerSettings? XmlSettings
    {
        get => Settings as RepertoireConverterFieldInnerSettings;
        set => Settings = value;
    }

    protected override IConverter GetConverter()
    {
        return Converter;
    }

    public override void Configure()
    {
        // Replaces any existing list settings with a single entry that writes the role's name as
        // the value.
        ListSettings = new List<ConverterFieldContentSetting>()
        {
            new()
            {
                Order = 5,
                OutputFormat = "[Value]",
                OutputPath = "role.name"
            }
        };

        // The constructor assigns XmlSettings, which is why the null-forgiving access is used. It
        // is null only if Settings was later replaced with another type.
        XmlSettings!.OutputFunction = OutputFunction.List;
        // The escaped text is a backslash followed by n, two characters, not a line-break
        // character.
        Seperator = "\\n";
    }
}

[UsedImplicitly]
public class RepertoireConverterFieldInnerSettings
{
    public RepertoireConverterFieldInnerSettings()
    {
        // These defaults include every data source and set no understudy bounds, because -1 turns
        // those filters off. Sortings starts as a new collection, and the comparer falls back to
        // role position when it is empty.
        DataSources = RepertoireDataSources.All;
        MaxUnderstudyPosition = -1;
        MinUnderstudyPosition = -1;
        Sortings = new CollectionWithFunctions<RepertoireSorting>();
    }

    [LocalizedCategory("RepertoireConverterFieldInnerSettings_Output_Category")]
    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_OutputFunction_DisplayName")]
    public OutputFunction OutputFunction { get; set; }

    [LocalizedCategory("Filter")]
    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_WithInactive_Displayname")]
    [TypeConverter(typeof(LocalizedBooleanConverter))]
    public bool WithInactive { get; set; }

    [LocalizedCategory("Filter")]
    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_MaxUnderstudyPosition_Displayname")]
    [LocalizedDescription("RepertoireConverterFieldInnerSettings_MaxUnderstudyPosition_Description")]
    public int MaxUnderstudyPosition { get; set; }

    [LocalizedCategory("Filter")]
    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_MinUnderstudyPosition_Displayname")]
    [LocalizedDescription("RepertoireConverterFieldInnerSettings_MinUnderstudyPosition_Description")]
    public int MinUnderstudyPosition { get; set; }

    [LocalizedCategory("Filter")]
    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_DataSources_Displayname")]
    public RepertoireDataSources DataSources { get; set; }

    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_Grouping_Displayname")]
    [LocalizedCategory("Grouping")]
    public RepertoireGrouping Grouping { get; set; }

    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_GroupHeaderFormat_Displayname")]
    [LocalizedDescription("RepertoireConverterFieldInnerSettings_GroupHeaderFormat_Description")]
    [LocalizedCategory("Grouping")]
    public string GroupHeaderFormat { get; set; }

    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_GroupSeparator_Displayname")]
    [LocalizedCategory("Grouping")]
    public string GroupSeparator { get; set; }

    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_Sortings_Displayname")]
    [LocalizedCategory("Filter")]
    [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<RepertoireSorting>, TS_Framework.Forms", typeof(UITypeEditor))]
    [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<RepertoireSorting>, TS_Framework.Forms")]
    public CollectionWithFunctions<RepertoireSorting> Sortings { get; set; }

    [LocalizedCategory("Filter")]
    [LocalizedDisplayName("RepertoireConverterFieldInnerSettings_FilterSeason_DisplayName")]
    public bool FilterSeason { get; set; }
}
