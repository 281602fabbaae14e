/*
 * Settings for a list field over price groups. The inner object holds the separator, the number
 * format and which price value to output. The outer setting wraps it around one
 * PriceGroupConverter that all instances share. Both constructors store an inner setting, the
 * parameterless one a fresh default. Configure adds a Shortname column only when no columns exist.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Guard = Jalbeno.Framework.Guard.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
  public class PricegroupConverterFieldInnerSetting
  {
    /// <summary>
    /// Defaults to "-" as separator and the standard numeric format "C", which formats a number as
    /// currency in the current culture.
    /// </summary>
    public string Separator { get; set; } = "-";
    public string NumberFormat { get; set; } = "C";

    public PricegroupConverterFieldInnerSetting()
    {
      // A new setting outputs both price values unless it is changed.
      OutputValue = PriceOutputValue.Both;
    }

    [LocalizedDisplayName(nameof(Resources.PricegroupConverterFieldInnerSetting_OutputValue))]
    public PriceOutputValue OutputValue { get; set; }
  }

  public class PriceGroupConverterFieldSetting : ListConverterFieldSettingBase
  {
    static PriceGroupConverterFieldSetting()
    {
      m_converter = new PriceGroupConverter();
      m_converter.MoveNext(); //Initialisiert CurrentValue
    }

    /// <summary>
    /// Stores the given object as it is; passing null leaves Settings null.
    /// </summary>
    public PriceGroupConverterFieldSetting(PricegroupConverterFieldInnerSetting innerSettings)
    {
      XmlSetting = innerSettings;
    }


    public PriceGroupConverterFieldSetting() : this(new PricegroupConverterFieldInnerSetting())
    {
    }

    public PricegroupConverterFieldInnerSetting XmlSetting
    {
      get => Settings as PricegroupConverterFieldInnerSetting;
      set => Settings = value;
    }

    private static readonly PriceGroupConverter m_converter;

    protected override IConverter GetConverter() =>
      m_converter;

    public override void Configure()
    {
      if (ListSettings == null)
        ListSettings = new List<ConverterFieldContentSetting>();

      // Columns that already exist are kept; only an empty list gets the default Shortname column.
      if (ListSettings.Count == 0)
      {
        ListSettings.Add(new ConverterFieldContentSetting() { Order = 5, OutputFormat = "[Value]", OutputPath = "Shortname" });
      }
    }
  }
}
