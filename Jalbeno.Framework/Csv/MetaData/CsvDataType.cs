/*
 * Describes a column's data type for the XML metadata. The static properties give the plain types
 * by name. CreateEnumDataType reads an enum's members by reflection and makes one CsvEnumValue for
 * each, with its integer value, its name and one localized name per culture given. GetDisplayName
 * picks each localized name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>
    /// The data type of a CSV column. Enumeration columns hold the numeric values and list them
    /// with their names.
    /// </summary>
    public class CsvDataType
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlArrayItem("Value")]
        public CsvEnumValue[] EnumValues { get; set; }

        /// <summary>
        /// Each get returns a new instance, so changing one, e.g. its EnumValues, leaves the others
        /// untouched.
        /// </summary>
        public static CsvDataType Int => new CsvDataType { Name = "Int" };
        public static CsvDataType String => new CsvDataType { Name = "String" };
        public static CsvDataType Boolean => new CsvDataType { Name = "Boolean" };
        public static CsvDataType DateTime => new CsvDataType { Name = "DateTime" };
        public static CsvDataType Double => new CsvDataType { Name = "Double" };
        public static CsvDataType TimeSpan => new CsvDataType { Name = "TimeSpan" };

        /// <summary>
        /// An enumeration type listing every value of <typeparamref name="TEnum"/> with its name
        /// and, per culture, its display name (DisplayAttribute or DescriptionAttribute, else the name).
        /// </summary>
        public static CsvDataType CreateEnumDataType<TEnum>(params CultureInfo[] cultures) where TEnum : struct, Enum
        {
            // An explicit null array becomes empty, so each LocalizedNames is an empty array, not
            // null.
            cultures ??= Array.Empty<CultureInfo>();
            // An enum's public static fields are its members. Convert.ToInt32 throws
            // OverflowException for a member value outside the int range.
            var values = typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => new CsvEnumValue
                {
                    Value = Convert.ToInt32(f.GetValue(null), CultureInfo.InvariantCulture),
                    Name = f.Name,
                    LocalizedNames = cultures.Select(c => new LocalizedValue { Culture = c.TwoLetterISOLanguageName, Value = GetDisplayName(f, c) }).ToArray()
                })
                .ToArray();
            return new CsvDataType { Name = "Enum", EnumValues = values };
        }

        private static string GetDisplayName(FieldInfo field, CultureInfo culture)
        {
            var display = field.GetCustomAttribute<DisplayAttribute>();
            // The resource lookup is tried only when DisplayAttribute names both a resource type
            // and a key.
            if (display?.ResourceType != null && display.Name != null)
            {
                var property = display.ResourceType.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                // The key is looked up for the given culture; a missing key falls back to the
                // field name.
                if (property?.GetValue(null) is System.Resources.ResourceManager resourceManager)
                    return resourceManager.GetString(display.Name, culture) ?? field.Name;
            }

            // Otherwise the order is the DisplayAttribute Name, then the DescriptionAttribute
            // text, then the field name.
            return display?.Name ?? field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? field.Name;
        }
    }
}
