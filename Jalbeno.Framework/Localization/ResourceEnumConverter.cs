/*
 * Turns enum values into texts looked up in the resources under 'EnumTypeName_ValueName', and
 * turns such texts back into values. GetText builds each text. ConvertTo, ConvertFrom and
 * GetValues use the current UI culture when none is given, and other types and unmatched texts
 * fall to the base EnumConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Jalbeno.Framework.Localization
{
    /// <summary>
    /// Shows enum values by the resource text "{EnumType}_{Value}" of the given resources, the value name where
    /// there is none; flag combinations are joined with ", ". Converts such texts (or names) back to values.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager m_resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager)
            : base(type)
        {
            m_resourceManager = resourceManager;
        }

        public string GetText(object value, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            string name = Enum.GetName(EnumType, value);
            // A flags value without a name of its own is written as every non-zero member whose
            // bits are all set, so with A=1, B=2 and C=4 the value 5 gives the text of A, then ",
            // ", then the text of C.
            if (name == null && EnumType.IsDefined(typeof(FlagsAttribute), false))
            {
                long bits = Convert.ToInt64(value);
                return string.Join(", ", Enum.GetValues(EnumType).Cast<object>()
                    .Where(v => Convert.ToInt64(v) != 0 && (bits & Convert.ToInt64(v)) == Convert.ToInt64(v))
                    .Select(v => GetText(v, culture)));
            }
            // Without resources, or without a text for the key, the value name stands; for an
            // undefined value of a plain enum that name is the number.
            name ??= value.ToString();
            return m_resourceManager?.GetString(EnumType.Name + "_" + name, culture) ?? name;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
                return GetText(value, culture ?? CultureInfo.CurrentUICulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Only single members are tried, ignoring case and taking the first in enum order,
                // so a joined flags text goes to the base converter.
                foreach (var v in Enum.GetValues(EnumType))
                    if (string.Equals(GetText(v, culture ?? CultureInfo.CurrentUICulture), text, StringComparison.OrdinalIgnoreCase))
                        return v;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>Every value of the enum with its text.</summary>
        public IList<KeyValuePair<Enum, string>> GetValues(CultureInfo culture = null) =>
            Enum.GetValues(EnumType).Cast<Enum>().Select(v => new KeyValuePair<Enum, string>(v, GetText(v, culture ?? CultureInfo.CurrentUICulture))).ToList();
    }
}
