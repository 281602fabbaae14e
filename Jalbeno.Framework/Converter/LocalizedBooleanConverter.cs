/*
 * A TypeConverter for bool that writes yes/no words in the language of the given culture, or of
 * the current UI culture when none is given, and parses those words back case-insensitively.
 * GetText and Parse are shared with the nullable variant.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalbeno.Framework.Converter
{
    /// <summary>
    /// Shows a yes/no setting as "Ja"/"Nein" in German cultures and "Yes"/"No" otherwise, and
    /// reads those words (and "true"/"false") back.
    /// </summary>
    public class LocalizedBooleanConverter : BooleanConverter
    {
        internal static string GetText(bool value, CultureInfo culture)
        {
            // Only the two-letter code "de" counts as German, so every German regional culture
            // gives "Ja"/"Nein".
            var german = (culture ?? CultureInfo.CurrentUICulture).TwoLetterISOLanguageName == "de";
            return value ? (german ? "Ja" : "Yes") : (german ? "Nein" : "No");
        }

        internal static bool? Parse(string text)
        {
            text = text?.Trim();
            // Null, empty or blank text gives null instead of a value.
            if (string.IsNullOrEmpty(text)) return null;
            if (text.Equals("Ja", StringComparison.OrdinalIgnoreCase) || text.Equals("Yes", StringComparison.OrdinalIgnoreCase)) return true;
            if (text.Equals("Nein", StringComparison.OrdinalIgnoreCase) || text.Equals("No", StringComparison.OrdinalIgnoreCase)) return false;
            // Any other text goes to bool.Parse, which accepts "true"/"false" in any case and
            // throws FormatException for anything else.
            return bool.Parse(text);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool b) return GetText(b, culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Blank text becomes false here, because a plain bool has no empty state.
            if (value is string text) return Parse(text) ?? false;
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new object[] { true, false });
        }
    }
}
