/*
 * Turns objects into indented XML text with XmlSerializer and back, and saves or loads that text
 * as files. Every SerializeToXmlString overload ends in the one that takes a type, a value and an
 * encoding. When no type is given, the value's runtime type is used, and when no encoding is
 * given, UTF-8 is used. The file methods wrap the string methods with File.WriteAllText and
 * File.ReadAllText, using the encoding they are given.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// XML serialization (XmlSerializer) of settings objects to strings and files.
    /// </summary>
    public static class ts_Serialization
    {
        /// <summary>
        /// A null value falls back to typeof(object), but the full overload returns null for it
        /// before any serializer is built.
        /// </summary>
        public static string SerializeToXmlString(object value) => SerializeToXmlString(value?.GetType() ?? typeof(object), value);

        public static string SerializeToXmlString(Type type, object value) => SerializeToXmlString(type, value, Encoding.UTF8);

        public static string SerializeToXmlString(object value, Encoding encoding) => SerializeToXmlString(value?.GetType() ?? typeof(object), value, encoding);

        /// <summary>The XML of the value as <paramref name="type"/>, declared with the given encoding.</summary>
        public static string SerializeToXmlString(Type type, object value, Encoding encoding)
        {
            if (value == null)
                return null;
            using var stream = new MemoryStream();
            // The writer is disposed before ToArray, so all of its buffered output has been
            // flushed into the stream.
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding, Indent = true }))
                new XmlSerializer(type).Serialize(writer, value);
            // The writer may put the encoding's byte-order mark into the stream, and GetString
            // keeps it as U+FEFF, so it is trimmed off the front of the text.
            return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
        }

        public static object DeserializeFromXmlString(Type type, string xml)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (string.IsNullOrEmpty(xml))
                return null;
            using var reader = new StringReader(xml);
            return new XmlSerializer(type).Deserialize(reader);
        }

        public static T DeserializeFromXmlString<T>(string xml) => (T)DeserializeFromXmlString(typeof(T), xml);

        /// <summary>False (and null) instead of an exception if the text is no XML of the type.</summary>
        public static bool TryDeserializeFromXmlString(Type type, string xml, out object value)
        {
            try
            {
                value = DeserializeFromXmlString(type, xml);
                // Null or empty XML yields null without an exception, and that is also reported as
                // false.
                return value != null;
            }
            catch (InvalidOperationException)
            {
                value = null;
                return false;
            }
        }

        public static void SaveObjectToFile(object value, string fileName, Encoding encoding)
        {
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
            File.WriteAllText(fileName, SerializeToXmlString(value.GetType(), value, encoding), encoding);
        }

        public static T LoadObjectFromFile<T>(string fileName, Encoding encoding) => DeserializeFromXmlString<T>(File.ReadAllText(fileName, encoding));
    }
}
