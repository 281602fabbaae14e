/*
 * Turns setting values into text and back. Plain types (primitives, enums, string, decimal,
 * DateTime, Guid and their nullable forms) become invariant-culture text, and all other types
 * become XmlSerializer XML. Empty text reads back as null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// How settings and job settings are stored as text: plain invariant text for strings, numbers, booleans
    /// and enums; XML (XmlSerializer) for everything else.
    /// </summary>
    public static class Serialization
    {
        private static bool IsPlain(Type type)
        {
            // A Nullable<T> is judged by its T, so int? counts as plain just as int does.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        /// <summary>
        /// Uses the value's runtime type, so a derived object is written with its own members; a
        /// null value yields null.
        /// </summary>
        public static string Serialize<T>(T value) => Serialize(value?.GetType() ?? typeof(T), value);

        public static string Serialize(Type type, object value)
        {
            if (value == null) return null;
            // Enums are written by name and other plain values with the invariant culture, so 1.5
            // becomes "1.5" in every user culture.
            if (IsPlain(type)) return value is Enum e ? e.ToString() : Convert.ToString(value, CultureInfo.InvariantCulture);
            using var writer = new StringWriter(CultureInfo.InvariantCulture);
            new XmlSerializer(type).Serialize(writer, value);
            return writer.ToString();
        }

        public static object Deserialize(Type type, string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            // A plain target whose text starts with '<' is read as XML, so a value stored as XML
            // still loads.
            if (IsPlain(target) && !text.TrimStart().StartsWith("<"))
            {
                if (target == typeof(string)) return text;
                if (target.IsEnum) return Enum.Parse(target, text, true);
                if (target == typeof(Guid)) return Guid.Parse(text);
                // Takes "0" and "1" as well as the "True"/"False" text that Convert.ChangeType
                // parses.
                if (target == typeof(bool) && (text == "0" || text == "1")) return text == "1";
                return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }
            using var reader = XmlReader.Create(new StringReader(text));
            return new XmlSerializer(target).Deserialize(reader);
        }

        public static T Deserialize<T>(string text) => Deserialize(text, default(T));

        /// <summary>The value stored in the text, or the default when the text is empty.</summary>
        public static T Deserialize<T>(string text, T defaultValue)
        {
            var value = Deserialize(typeof(T), text);
            // Null (from empty text) gives the default; a stored value of another type makes the
            // cast throw.
            return value == null ? defaultValue : (T)value;
        }
    }
}
