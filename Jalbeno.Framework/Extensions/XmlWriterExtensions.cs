using System;
using System.Globalization;
using System.Xml;

namespace Jalbeno.Framework.Extensions
{
    public static class XmlWriterExtensions
    {
        /// <summary>Writes the element only if the value is not null or empty.</summary>
        public static void WriteElementStringIfNotEmpty(this XmlWriter writer, string localName, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.WriteElementString(localName, value);
        }

        /// <summary>Writes the element only for a value; numbers invariant, dates as "s" (sortable).</summary>
        public static void WriteElementStringIfNotEmpty(this XmlWriter writer, string localName, object value)
        {
            string text = value switch
            {
                null => null,
                DateTime date => date.ToString("s", CultureInfo.InvariantCulture),
                bool flag => XmlConvert.ToString(flag),
                IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString(),
            };
            writer.WriteElementStringIfNotEmpty(localName, text);
        }

        /// <summary>Writes the attribute only for a value.</summary>
        public static void WriteIntAttributeString(this XmlWriter writer, string localName, int? value)
        {
            if (value.HasValue)
                writer.WriteAttributeString(localName, XmlConvert.ToString(value.Value));
        }

        public static void WriteBooleanAttributeString(this XmlWriter writer, string localName, bool value) =>
            writer.WriteAttributeString(localName, XmlConvert.ToString(value));
    }
}
