/*
 * Writes and reads ScheduleDataImportSettings by reflection, with no serializer attributes.
 * WriteXml writes each public readable and writable property as an invariant-culture text element,
 * then the provider settings as a nested element carrying their assembly-qualified type name.
 * ReadXml resolves that name to deserialize into the same type. ReadXml expects the reader on the
 * settings' wrapper element and consumes it whole, end tag included.
 */
namespace Jalbeno.Dispo.Import
{
  using System;
  using System.Linq;
  using System.Reflection;
  using System.Xml;
  using System.Xml.Serialization;

  /// <summary>
  /// Writes <see cref="ScheduleDataImportSettings" /> as one element per settable property; the provider settings,
  /// whose class depends on the provider, are written with their type name and read back into that type.
  /// </summary>
  public class ScheduleDataImportSettingsXmlSerializer
  {
    private const string ProviderSettingsElement = nameof(ScheduleDataImportSettings.ScheduleDataImportProviderSettings);
    private const string TypeAttribute = "type";

    /// <summary>
    /// Built once per type. The provider settings property is left out because its runtime type
    /// varies and it is handled separately.
    /// </summary>
    private static readonly PropertyInfo[] SimpleProperties = typeof(ScheduleDataImportSettings)
      .GetProperties(BindingFlags.Public | BindingFlags.Instance)
      .Where(p => p.CanRead && p.CanWrite && p.Name != ProviderSettingsElement)
      .ToArray();

    public void WriteXml(XmlWriter writer, ScheduleDataImportSettings settings)
    {
      foreach (var property in SimpleProperties)
      {
        var value = property.GetValue(settings);
        if (value != null)
          writer.WriteElementString(property.Name, value is Enum ? value.ToString() : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
      }

      var providerSettings = settings.ScheduleDataImportProviderSettings;
      if (providerSettings == null)
        return;
      var type = providerSettings.GetType();
      writer.WriteStartElement(ProviderSettingsElement);
      writer.WriteAttributeString(TypeAttribute, type.AssemblyQualifiedName);
      // The root is named after the type, matching the XmlRootAttribute that ReadXml uses to
      // deserialize.
      new XmlSerializer(type, new XmlRootAttribute(type.Name)).Serialize(writer, providerSettings);
      writer.WriteEndElement();
    }

    /// <summary>Unknown elements are skipped; provider settings of a type that no longer exists are left null.</summary>
    public void ReadXml(ScheduleDataImportSettings settings, XmlReader reader)
    {
      if (reader.MoveToContent() != XmlNodeType.Element)
        return;
      // An empty wrapper has no end tag, so it is read past and nothing is set.
      if (reader.IsEmptyElement)
      {
        reader.Read();
        return;
      }

      reader.ReadStartElement();
      while (reader.MoveToContent() == XmlNodeType.Element)
      {
        if (reader.LocalName == ProviderSettingsElement)
        {
          // With throwOnError false, an unresolvable or empty type name gives null instead of
          // throwing, and the element is skipped.
          var type = Type.GetType(reader.GetAttribute(TypeAttribute) ?? string.Empty, false);
          if (type == null || reader.IsEmptyElement)
          {
            reader.Skip();
            continue;
          }

          // This steps inside the wrapper to the serialized root. After deserializing, the code
          // moves onto the wrapper's end tag and reads it.
          reader.ReadStartElement();
          reader.MoveToContent();
          settings.ScheduleDataImportProviderSettings = (IScheduleDataImportProviderSettings)new XmlSerializer(type, new XmlRootAttribute(type.Name)).Deserialize(reader);
          reader.MoveToContent();
          reader.ReadEndElement();
          continue;
        }

        var property = SimpleProperties.FirstOrDefault(p => p.Name == reader.LocalName);
        if (property == null)
        {
          reader.Skip();
          continue;
        }

        var text = reader.ReadElementContentAsString();
        // A nullable property converts to its underlying type. For example, an int? element with
        // the text "5" becomes 5.
        var targetType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        property.SetValue(settings, targetType.IsEnum ? Enum.Parse(targetType, text) : Convert.ChangeType(text, targetType, System.Globalization.CultureInfo.InvariantCulture));
      }

      // This consumes the wrapper's end tag, leaving the reader after the settings.
      reader.ReadEndElement();
    }
  }
}
