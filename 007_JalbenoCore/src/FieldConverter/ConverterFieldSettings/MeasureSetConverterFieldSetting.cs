/*
 * Holds the saved configuration for a list field that outputs body measures, together with the
 * setting object that wraps it. The outer setting keeps one BodyMeasureConverter that all
 * instances share. It is created and advanced once in the static constructor and handed out by
 * GetConverter. The constructor that takes FieldConverterParameters fills the inner setting from
 * two parameters: "filter", read as an OutputFunction name, and "measures", a comma-separated list
 * of names matched against master data. Configure adds one default output column, and only when no
 * columns exist.
 */
using System;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Guard = Jalbeno.Framework.Guard.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Linq;
  using Base;
  using DataClasses;
  using DataClasses.Global;
  using DataClasses.Personal;
  using FieldConverter.ConverterFields;
  using FieldConverter.Tools;
  using Framework.Annotations;

  /// <summary>
  /// Inner settings, serialized as XML and edited in a property grid; a new instance starts with an
  /// empty MeasureIds list and List output.
  /// </summary>
  public class MeasureSetConverterFieldInnerSetting
  {
    public MeasureSetConverterFieldInnerSetting()
    {
      MeasureIds = new List<int>();
      OutputStyle = OutputFunction.List;
    }

    [LocalizedDisplayName("OutputStyle")]
    [LocalizedCategory("DataDisplay")]
    [XmlElement("OutputStyle")]
    public OutputFunction OutputStyle { get; set; }

    /// <summary>
    /// Holds BodyMeasureId values; the parameter constructor appends only ids whose names were
    /// found, so an unknown name adds nothing.
    /// </summary>
    [LocalizedCategory("DataDisplay")]
    [Editor("Jalbeno.Core.Forms.UiEditors.MeasureUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedDisplayName(nameof(MeasureSetConverterFieldInnerSetting) + "_" + nameof(MeasureIds) + "_DisplayName")]
    [XmlElement("MeasureIds")]
    public List<int> MeasureIds { get; set; }
  }

  public class MeasureSetConverterFieldSetting : ListConverterFieldSettingBase
  {
    static MeasureSetConverterFieldSetting()
    {
      // A static constructor runs once per type, so every instance uses this one converter and
      // shares its position.
      m_conv = new BodyMeasureConverter();
      m_conv.MoveNext(); //Initialisiert CurrentValue
    }

    public MeasureSetConverterFieldSetting()
    {
      Settings = new MeasureSetConverterFieldInnerSetting();
    }

    /// <summary>
    /// Chaining to this() creates Settings first, so XmlSetting is not null when it is written
    /// below.
    /// </summary>
    public MeasureSetConverterFieldSetting(FieldConverterParameters fcp) : this()
    {
      if (fcp.Parameters.TryGetValue("filter", out var filter))
      {
        // The parse ignores case, so "list" works; a value that does not parse, such as "xyz",
        // falls back to List instead of throwing.
        if (!Enum.TryParse(filter, true, out OutputFunction placement))
          placement = OutputFunction.List;

        XmlSetting.OutputStyle = placement;
      }

      if (fcp.Parameters.TryGetValue("measures", out var measureNames))
      {
        // Keyed by Name; ToDictionary throws if two measures share a name.
        var measures = ts_evt.DataCache.GetMasterDataList<ts_DataBodyMeasure_C, ts_DataBodyMeasure>().ToDictionary((m) => m.Name);

        // Names are split on commas without trimming, so "A, B" looks up "A" and " B", the second
        // with its leading space.
        foreach (var name in measureNames.Split(','))
        {
          if (measures.TryGetValue(name, out var measure))
            XmlSetting.MeasureIds.Add(measure.BodyMeasureId);
        }
      }

      Seperator = fcp.Separator;
    }

    private static readonly BodyMeasureConverter m_conv;

    protected override IConverter GetConverter() =>
      m_conv;

    public MeasureSetConverterFieldInnerSetting XmlSetting
    {
      // The as cast yields null if Settings holds some other type.
      get => Settings as MeasureSetConverterFieldInnerSetting;
      set => Settings = value;
    }

    public override void Configure()
    {
      if (ListSettings == null)
        ListSettings = new List<ConverterFieldContentSetting>();

      // Columns that already exist are kept; only an empty list gets the default MeasuredValue
      // column.
      if (ListSettings.Count == 0)
      {
        ListSettings.Add(new ConverterFieldContentSetting() { Order = 5, OutputFormat = "[Value]", OutputPath = "MeasuredValue" });
      }
    }
  }
}
