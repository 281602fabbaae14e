/*
 * Settings for a personal data category field in a Word-oriented form; besides supplying the
 * shared converter, the setting can encode itself as a field format string. ToFieldFormatString
 * rewinds the shared static converter before and after asking ConverterTools for the format. It
 * then joins the item filter, the format and the separator into §-prefixed segments.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Guard = Jalbeno.Framework.Guard.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
  public class PersDataCategoryDataWordConverterFieldSettings : ListConverterFieldSettingBase, IFieldFormatBuilder
  {
    private static readonly PersDataCategoryDataConverter s_converter;

    static PersDataCategoryDataWordConverterFieldSettings()
    {
      s_converter = new PersDataCategoryDataConverter();
      s_converter.MoveNext();
    }

    public PersDataCategoryDataWordConverterFieldSettings()
    {
      Settings = new PersDataCategoryDataWordConverterFieldInnerSettings();
    }

    public PersDataCategoryDataWordConverterFieldInnerSettings XmlSetting
    {
      get => Settings as PersDataCategoryDataWordConverterFieldInnerSettings;
      set => Settings = value;
    }

    protected override IConverter GetConverter() =>
      s_converter;
    
    public string ToFieldFormatString()
    {
      // Reset followed by MoveNext puts the shared converter back on its first value, the state
      // the static constructor leaves, before the format is read from it.
      s_converter.Reset();
      s_converter.MoveNext();

      string format = ConverterTools.GetFormatValueForWord(this, s_converter);
      // Rewinds again so that any position change made while building the format does not carry
      // over to other users of the shared converter.
      s_converter.Reset();
      s_converter.MoveNext();

      string output = string.Empty;

      var settings = XmlSetting;
      // Segments go in the fixed order item, format, separator. For example, ItemFilter "A",
      // format "[Value]" and separator ";" give "§item_A§format_[Value]§separator_;". Empty parts
      // are skipped, so the result can be an empty string.
      if (settings != null)
      {
        if (!string.IsNullOrEmpty(settings.ItemFilter))
          output = "§item_" + settings.ItemFilter;
      }

      if (!string.IsNullOrEmpty(format))
        output = output + "§format_" + format;

      if (!string.IsNullOrEmpty(Seperator))
        output = output + "§separator_" + Seperator;

      return output;
    }
  }

  public class PersDataCategoryDataWordConverterFieldInnerSettings
  {
    public string ItemFilter { get; set; }
  }
}
