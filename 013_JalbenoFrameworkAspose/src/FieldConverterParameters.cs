using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.FieldConverter;

namespace Jalbeno.Framework.Aspose
{
    /// <summary>
    /// allow to extract parameters from field name and read parameters from file.
    /// </summary>
    /// <remarks>
    /// <para>
    /// parameters are set in the field name with the following syntax :
    /// If <c></c>myFieldName = FieldName</c> then <c>myFieldName§key1_value1§key2_value2§key3_value3...</c> could set your field parameters.
    /// </para>
    /// <para>
    /// Standard keys are : <c>item</c>, <c>format</c>, <c>type</c>, <c>separator</c>, <c>before</c>, <c>follow</c>.
    /// </para>
    /// </remarks>
    [XmlRoot("FieldConverterParameters")]
    public class FieldConverterParameters : IConverterFieldSetting, IXmlSerializable
    {
        [UsedImplicitly]
        public FieldConverterParameters():this(String.Empty){}

        /// <summary>
        /// Parses text of the form "§key_value§key_value"; anything before the first '§' is ignored
        /// by the regex.
        /// </summary>
        public FieldConverterParameters(string parameters)
        {
            Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Null or empty input leaves every named property null and Parameters empty.
            if (string.IsNullOrEmpty(parameters)) return;
            var matches = KeyValueRegex.Matches(parameters);
            foreach (Match match in matches)
            {
                var key = match.Groups["key"].Value;
                var value = match.Groups["value"].Value;
                // Add throws on a repeated key, compared case-insensitively, so
                // "§format_a§FORMAT_b" fails here rather than keeping the last value.
                Parameters.Add(key, value);
                // only aliases accepted
                switch (key.ToUpperInvariant())
                {
                    case "ITEM":
                        Item = value;
                        break;
                    case "DATA":
                    case "FORMAT":
                        Format = value;
                        break;
                    case "TYPE":
                        Variant = value;
                        break;
                    case "SEPERATOR":
                    case "SEPARATOR":
                        Separator = value;
                        break;
                    case "BEFORE":
                    case "B":
                        Before = value;
                        break;
                    case "FOLLOW":
                    case "F":
                        Follow = value;
                        break;
                }
            }
        }

        public string Item { get; set; }
        public string Format { get; set; }
        public string Before { get; set; }
        public string Follow { get; set; }
        public string Variant { get; set; }

        [Annotations.NotNull]
        public IDictionary<string, string> Parameters { get; private set; }

        /// <summary>
        /// The parameter's value as a number; the default when the key is missing or not a whole number.
        /// </summary>
        public int GetIntParameterValue(string key, int defaultValue)
        {
            return Parameters.TryGetValue(key, out var text) && int.TryParse(text, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Extract parameters from field name. (Set fieldName to filtered fieldName)
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static FieldConverterParameters ExtractFromFieldName(ref string fieldName)
        {
            // Everything from the first '§' on is treated as parameters, e.g. "Price§format_0.00"
            // yields field "Price" and Format "0.00".
            int separatorIndex = fieldName.IndexOf('§');
            var parametersString = separatorIndex >= 0
                                       ? fieldName.Substring(separatorIndex)
                                       : String.Empty;
            fieldName = separatorIndex >= 0 
                          ? fieldName.Substring(0, separatorIndex) 
                          : fieldName;

            return new FieldConverterParameters(parametersString);
        }

        public static FieldConverterParameters FromDictionary(IDictionary<string, string> properties)
        {
            // Parameters is rebuilt with an ignore-case comparer, but the TryGetValue lookups
            // below use the caller's dictionary and so follow its comparer.
            var result = new FieldConverterParameters
                             {
                                 Parameters = new Dictionary<string, string>(properties, StringComparer.OrdinalIgnoreCase)
                             };
            string propertyValue;
            if (properties.TryGetValue("item", out propertyValue))
            {
                result.Item = propertyValue;
            }
            // When both "format" and "data" are present, "format" wins because the second lookup
            // runs only if the first fails.
            if (properties.TryGetValue("format", out propertyValue) || properties.TryGetValue("data", out propertyValue))
            {
                result.Format = propertyValue;
            }
            if (properties.TryGetValue("type", out propertyValue))
            {
                result.Variant = propertyValue;
            }
            if (properties.TryGetValue("separator", out propertyValue) || properties.TryGetValue("seperator", out propertyValue))
            {
                result.Separator = propertyValue;
            }
            if (properties.TryGetValue("before", out propertyValue) || properties.TryGetValue("b", out propertyValue))
            {
                result.Before = propertyValue;
            }
            if (properties.TryGetValue("follow", out propertyValue) || properties.TryGetValue("f", out propertyValue))
            {
                result.Follow = propertyValue;
            }
            return result;
        }

        /// <summary>
        /// A key may not contain '_' or '§', and the value runs to the next '§', so "§format_0_00"
        /// gives key "format" and value "0_00". A pair with no '_' or an empty value does not match
        /// and is dropped.
        /// </summary>
        private static readonly Regex KeyValueRegex = new Regex("§(?<pair>(?<key>[^§_]+)_(?<value>[^§]+))", RegexOptions.IgnoreCase);

        [Browsable(false)]
        public object Settings
        {
            // The settings object is the instance itself; the setter does nothing on purpose, so
            // assigning has no effect.
            get { return this; }
            set{}
        }

        [Obsolete("use Separator instead")]
        public string Seperator
        {
            get { return Separator; }
            set { Separator = value; }
        }
        public string Separator { get; set; }

        #region ListSettings

        [Browsable(false)]
        public List<ConverterFieldContentSetting> ListSettings { get; set; }

        #region Overrides of ConverterFieldSetting

        /// <summary>
        /// Gets the field names and descriptions. Used for filling a dropdown listbox.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="currentDepth">The current depth. Defaults to 0</param>
        /// <returns></returns>
        public IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0)
        {
            return null;
        }

        /// <summary>
        /// Finds the specified field. Returns null if no field is found
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        [CanBeNull]
        public IConverterField FindField(string fieldName)
        {
            return null;
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is list setting.
        /// </summary>
        [Browsable(false)]
        public bool IsListSetting
        {
            get { return false;}
        }

        [Browsable(false)]
        public string Pattern
        {
            get { return Format; }
            set { Format = value; }
        }

        [Browsable(false)]
        public bool HasInnerSettings
        {
            get { return true; }
        }
        /// <summary>
        /// Configures the settings.
        /// </summary>
        public virtual void Configure()
        {
            // nothing configurable
        }

        #region IXmlSerializable

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        [CanBeNull]
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized. </param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public void ReadXml(XmlReader reader)
        {
            // Must be read before Read() moves past the element, otherwise an empty element cannot
            // be told apart from one with children.
            bool wasEmpty = reader.IsEmptyElement; //We need to check this now, as calling read will advance the node past the current element, as we don't want to include that in our resulting object
            reader.Read();
            if (wasEmpty)
                return;

            // Loops while the current node is an element; an unknown element name is skipped
            // whole, so the loop always advances past it.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == "Item")
                    Item = reader.ReadElementString();
                else if (reader.LocalName == "Format")
                    Format = reader.ReadElementString();
                else if (reader.LocalName == "Variant")
                    Variant = reader.ReadElementString();
                else if (reader.LocalName == "Separator")
                    Separator = reader.ReadElementString();
                else if (reader.LocalName == "Before")
                    Before = reader.ReadElementString();
                else if (reader.LocalName == "Follow")
                    Follow = reader.ReadElementString();
                else if (reader.LocalName == "Parameters")
                {
                    reader.ReadStartElement("Parameters");
                    // Each entry must be an Item element holding Key then Value in that order;
                    // ReadElementString throws if the order differs.
                    while (reader.NodeType != XmlNodeType.EndElement)
                    {
                        reader.ReadStartElement("Item");
                        string key = reader.ReadElementString("Key");
                        string value = reader.ReadElementString("Value");
                        // Indexer assignment lets a repeated key overwrite the earlier value
                        // instead of throwing.
                        Parameters[key] = value;
                        reader.ReadEndElement();
                        reader.MoveToContent();
                    }
                    reader.ReadEndElement();
                }
                else
                    reader.Skip();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized. </param>
        public void WriteXml(XmlWriter writer)
        {
            // Empty or null values are not written, so after a round trip they come back as null
            // rather than empty.
            if (!string.IsNullOrEmpty(Item))
                writer.WriteElementString("Item", Item);
            if (!string.IsNullOrEmpty(Format))
                writer.WriteElementString("Format", Format);
            if (!string.IsNullOrEmpty(Variant))
                writer.WriteElementString("Variant", Variant);
            if (!string.IsNullOrEmpty(Separator))
                writer.WriteElementString("Separator", Separator);
            if (!string.IsNullOrEmpty(Before))
                writer.WriteElementString("Before", Before);
            if (!string.IsNullOrEmpty(Follow))
                writer.WriteElementString("Follow", Follow);
            if (Parameters.Count > 0)
            {
                writer.WriteStartElement("Parameters");
                foreach (var pair in Parameters)
                {
                    writer.WriteStartElement("Item");
                    writer.WriteElementString("Key", pair.Key);
                    writer.WriteElementString("Value", pair.Value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
