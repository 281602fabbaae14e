/*
 * Defines the saved settings for a list field that outputs personal data category values. An inner
 * object holds the selected category ids, and an outer setting shares one
 * PersDataCategoryDataConverter across all instances. The static constructor creates and advances
 * that converter once, and GetConverter returns it. Configure supplies a default Value column when
 * the column list is empty.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Guard = Jalbeno.Framework.Guard.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing.Design;
  using Base;
  using DataClasses.Personal;
  using FieldConverter.ConverterFields;
  using Framework.Annotations;

  [XmlRoot]
  public class PersDataCategoryDataConverterFieldInnerSetting
  {
    public PersDataCategoryDataConverterFieldInnerSetting()
    {
      // Both delegates passed in render an id with ToString, so 12 becomes "12".
      PersDataCategoryIds = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString());
    }

    [Editor("Jalbeno.Core.Forms.UiEditors.PersDataCategoryUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedDisplayName("PersDataCategoryConverterFieldInnerSetting_" + nameof(PersDataCategoryIds) + "_DisplayName")]
    [LocalizedCategory("Filter")]
    public CollectionWithFunctions<int> PersDataCategoryIds { get; set; }
  }

  [XmlRoot]
  public class PersDataCategoryDataConverterFieldSetting : ListConverterFieldSettingBase
  {
    private static readonly PersDataCategoryDataConverter Converter;

    static PersDataCategoryDataConverterFieldSetting()
    {
      Converter = new PersDataCategoryDataConverter();
      Converter.MoveNext();
    }

    public PersDataCategoryDataConverterFieldSetting()
    {
      // Assigning through XmlSetting stores the object in the base Settings property.
      XmlSetting = new PersDataCategoryDataConverterFieldInnerSetting();
    }

    public PersDataCategoryDataConverterFieldInnerSetting XmlSetting
    {
      // The as cast yields null if Settings holds some other type.
      get => Settings as PersDataCategoryDataConverterFieldInnerSetting;
      set => Settings = value;
    }

    protected override IConverter GetConverter() => Converter;

    public override void Configure()
    {
      if (ListSettings == null)
        ListSettings = new List<ConverterFieldContentSetting>();

      // Columns that already exist are kept; only an empty list gets the default Value column.
      if (ListSettings.Count == 0)
      {
        ListSettings.Add(new ConverterFieldContentSetting() { Order = 5, OutputFormat = "[Value]", OutputPath = "Value" });
      }
    }
  }
}
