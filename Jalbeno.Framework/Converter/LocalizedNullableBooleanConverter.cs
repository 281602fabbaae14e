/*
 * A TypeConverter for bool? that reuses the yes/no wording and parsing of
 * LocalizedBooleanConverter while keeping null as a value of its own.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalbeno.Framework.Converter
{
    /// <summary>Like <see cref="LocalizedBooleanConverter"/> for bool?; null is shown as an empty text.</summary>
    public class LocalizedNullableBooleanConverter : NullableConverter
    {
        public LocalizedNullableBooleanConverter() : base(typeof(bool?))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Any value that is not a bool, null included, is written as an empty string.
            if (destinationType == typeof(string))
                return value is bool b ? LocalizedBooleanConverter.GetText(b, culture) : string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Blank text parses to null, whereas the non-nullable converter turns it into false.
            if (value is string text) return LocalizedBooleanConverter.Parse(text);
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Null is listed first, so an empty choice is offered alongside true and false.
            return new StandardValuesCollection(new object[] { null, true, false });
        }
    }
}
