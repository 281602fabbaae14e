/*
 * Runs a resource field data converter field over two entries: type 4 with the text "light" and
 * type 7 with the text "sound". The first test uses a list setting that keeps only type 7 and
 * expects just "sound". The second uses a fresh setting without inner settings and expects both
 * texts joined by a comma and a space.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Resource;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Xunit;

namespace Jalbeno.Tests.Core;

public class ResourceFieldDataConverterFieldTests
{
    private sealed class FieldType : ts_DataResourceFieldType
    {
        /// <summary>
        /// Set writes the type id column, which is the id that the ids selected in a setting refer
        /// to.
        /// </summary>
        public FieldType(int id) => Set("ResourceFieldTypeId", id);
    }

    private sealed class FieldData : IResourceFieldData
    {
        public FieldData(int typeId, string text) { ResourceFieldType = new FieldType(typeId); TextValue = text; }
        public ts_DataResourceFieldType ResourceFieldType { get; }
        public IFieldType FieldType => ResourceFieldType;
        public object DataValue => TextValue;
        public string TextValue { get; }
        public string DisplayText => TextValue;
    }

    private static readonly IResourceFieldData[] Entries = { new FieldData(4, "light"), new FieldData(7, "sound") };

    [Fact]
    public void SelectedTypeIdsKeepOnlyTheirEntries()
    {
        var inner = new ResourceFieldDataConverterFieldInnerSetting { OutputFunction = OutputFunction.List };
        inner.ResourceFieldTypeIds.Add(7);
        var setting = new ResourceFieldDataConverterFieldSetting { XmlSetting = inner };
        // Configure is called after the inner setting is attached and before the field reads the
        // setting.
        setting.Configure();

        var field = new ResourceFieldDataConverterField<object>(_ => Entries);

        Assert.Equal("sound", field.GetValue(null, setting, null));
    }

    [Fact]
    public void NewSettingWithoutInnerSettingsOutputsEveryEntry()
    {
        var setting = new ResourceFieldDataConverterFieldSetting();
        setting.Configure();

        var field = new ResourceFieldDataConverterField<object>(_ => Entries);

        Assert.Equal("light, sound", field.GetValue(null, setting, null));
    }
}
