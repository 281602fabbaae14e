/*
 * Converts enum values to the names of their Display attributes for type descriptors, and converts
 * such texts back by searching all values. Other types and unmatched texts go to the base
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;

namespace Jalbeno.Framework.Localization
{
    /// <summary>
    /// Shows enum values by the localized name of their [Display] attribute, the value name where there is none.
    /// </summary>
    public class LocalizedDisplayNameEnumConverter : EnumConverter
    {
        public LocalizedDisplayNameEnumConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// A value with no field of its own name, such as a flags combination, falls back to
        /// value.ToString().
        /// </summary>
        private string GetText(object value) =>
            EnumType.GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
                return GetText(value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Matching ignores case, and the first value in enum order whose text fits wins.
            if (value is string text)
                foreach (var v in Enum.GetValues(EnumType))
                    if (string.Equals(GetText(v), text, StringComparison.OrdinalIgnoreCase))
                        return v;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
