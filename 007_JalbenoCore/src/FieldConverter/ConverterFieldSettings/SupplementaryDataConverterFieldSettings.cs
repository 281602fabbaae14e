/*
 * Supplies the list-field settings for supplementary data. All instances share one converter, and
 * a default output row is added when no rows are configured. Each new instance starts with a fresh
 * SupplementaryDataConverterFieldInnerSettings. Configure fills in the default list and leaves any
 * list that already has entries as it is.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings;

public class SupplementaryDataConverterFieldSettings : ListConverterFieldSettingBase
{
    /// <summary>
    /// The converter is built once per type with a null record and is shared by every instance
    /// through GetConverter.
    /// </summary>
    private static readonly SupplementaryDataConverter Converter = new SupplementaryDataConverter((ts_DataPersonAdditionalData)null);

    /// <summary>
    /// This runs once, before the first instance or static member is used, so the shared converter
    /// is advanced before any caller gets it.
    /// </summary>
    static SupplementaryDataConverterFieldSettings()
    {
        //Setzt IEnumerator an den Anfang
        Converter.MoveNext();
    }

    public SupplementaryDataConverterFieldSettings()
    {
        Settings = new SupplementaryDataConverterFieldInnerSettings();
    }

    protected override IConverter GetConverter() => Converter;

    public SupplementaryDataConverterFieldInnerSettings XmlSettings
    {
        // Because of the "as" cast, this returns null when Settings holds some other type. The
        // setter stores whatever it is given.
        get => Settings as SupplementaryDataConverterFieldInnerSettings;
        set => Settings = value;
    }

    /// <summary>
    /// Calling Configure again adds no duplicate row, because the default entry is added only while
    /// the list is empty.
    /// </summary>
    public override void Configure()
    {
        if (ListSettings == null)
        {
            ListSettings = new List<ConverterFieldContentSetting>();
        }
        if (ListSettings.Count == 0)
        {
            ListSettings.Add(new()
            {
                Order = 5,
                OutputFormat = "[Value]",
                OutputPath = "Name"
            });
        }
    }
}
