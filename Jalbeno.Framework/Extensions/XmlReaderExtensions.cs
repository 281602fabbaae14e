/*
 * Reads the text of the named element, trims white space around it and converts it by XML or enum
 * rules; a different element name or text that cannot be converted throws from the reader or the
 * converter.
 */
using System;
using System.Xml;

namespace Jalbeno.Framework.Extensions
{
    public static class XmlReaderExtensions
    {
        public static bool ReadBooleanElementString(this XmlReader reader, string name) =>
            XmlConvert.ToBoolean(reader.ReadElementString(name).Trim());

        public static int ReadIntegerElementString(this XmlReader reader, string name) =>
            XmlConvert.ToInt32(reader.ReadElementString(name).Trim());

        /// <summary>Reads the element as the name (or number) of an enum value.</summary>
        public static T ReadEnumElementString<T>(this XmlReader reader, string name) where T : struct, Enum =>
            Enum.Parse<T>(reader.ReadElementString(name).Trim(), true);
    }
}
