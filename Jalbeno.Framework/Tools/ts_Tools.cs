using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Jalbeno.Framework.Tools
{
    public static class ts_Tools
    {
        /// <summary>Every value of the enum with its display text (the enum's TypeConverter, localized where it has one).</summary>
        public static IList<KeyValuePair<T, string>> EnumToList<T>() where T : struct, Enum =>
            Enum.GetValues(typeof(T)).Cast<T>().Select(v => new KeyValuePair<T, string>(v, ((Enum)(object)v).ConvertToString())).ToList();

        public static Dictionary<T, string> EnumToDictionary<T>() where T : struct, Enum => EnumToList<T>().ToDictionary(p => p.Key, p => p.Value);

        /// <summary>The attributes of type T on the type, inherited ones included.</summary>
        public static IEnumerable<T> GetAttributes<T>(this Type type) where T : Attribute
            => type.GetCustomAttributes(typeof(T), true).Cast<T>();

        public static IEnumerable<KeyValuePair<Enum, string>> GetLocalizedEnumValues(params Enum[] values) => GetLocalizedEnumValues(CultureInfo.CurrentUICulture, values);

        public static IEnumerable<KeyValuePair<Enum, string>> GetLocalizedEnumValues<T>(params T[] values) where T : struct, Enum => GetLocalizedEnumValues(values.Cast<Enum>().ToArray());

        /// <summary>The values with their display texts in the given culture.</summary>
        public static IEnumerable<KeyValuePair<Enum, string>> GetLocalizedEnumValues(CultureInfo culture, params Enum[] values) =>
            values.Where(v => v != null).Select(v => new KeyValuePair<Enum, string>(v, TypeDescriptor.GetConverter(v.GetType()).ConvertToString(null, culture, v) ?? v.ToString()));

        /// <summary>
        /// The number as the parameter says: one part (integral part, or the fractional digits as a number), in words,
        /// or with the .NET format, in the parameter's culture.
        /// </summary>
        public static string GetNumberValue(this double value, NumberValueParameter parameter)
        {
            parameter ??= new NumberValueParameter();
            var culture = parameter.Culture;
            switch (parameter.Part)
            {
                case NumberPart.IntegralPart:
                    value = Math.Truncate(value);
                    break;
                case NumberPart.FractionalPart:
                    int digits = Math.Max(0, parameter.FractionalDigits);
                    double rounded = Math.Round(Math.Abs(value), digits, MidpointRounding.AwayFromZero);
                    value = Math.Round((rounded - Math.Truncate(rounded)) * Math.Pow(10, digits));
                    return parameter.FormatAsWords ? NumberToWords((long)value, culture) : ((long)value).ToString(new string('0', digits), culture);
            }
            if (parameter.FormatAsWords)
                return NumberToWords((long)Math.Round(value, MidpointRounding.AwayFromZero), culture);
            return value.ToString(string.IsNullOrEmpty(parameter.Format) ? "G" : parameter.Format, culture);
        }

        public static string GetNumberValue(this decimal value, NumberValueParameter parameter) => GetNumberValue((double)value, parameter);

        public static string GetNumberValue(this int value, NumberValueParameter parameter) => GetNumberValue((double)value, parameter);

        /// <summary>A whole number in words, German for German cultures, English otherwise ("einhundertzwölf", "one hundred twelve").</summary>
        public static string NumberToWords(long number, CultureInfo culture)
        {
            bool german = (culture ?? CultureInfo.CurrentCulture).TwoLetterISOLanguageName == "de";
            if (number < 0)
                return "minus " + NumberToWords(-number, culture);
            return german ? German(number) : English(number).Trim();
        }

        private static readonly string[] s_deOnes = { "null", "eins", "zwei", "drei", "vier", "fünf", "sechs", "sieben", "acht", "neun", "zehn", "elf", "zwölf", "dreizehn", "vierzehn", "fünfzehn", "sechzehn", "siebzehn", "achtzehn", "neunzehn" };
        private static readonly string[] s_deTens = { "", "", "zwanzig", "dreißig", "vierzig", "fünfzig", "sechzig", "siebzig", "achtzig", "neunzig" };

        private static string German(long n)
        {
            if (n < 20)
                return s_deOnes[n];
            if (n < 100)
                return (n % 10 == 0 ? string.Empty : (n % 10 == 1 ? "ein" : s_deOnes[n % 10]) + "und") + s_deTens[n / 10];
            if (n < 1000)
                return (n / 100 == 1 ? "ein" : s_deOnes[n / 100]) + "hundert" + (n % 100 == 0 ? string.Empty : German(n % 100));
            if (n < 1_000_000)
                return (n / 1000 == 1 ? "ein" : German(n / 1000)) + "tausend" + (n % 1000 == 0 ? string.Empty : German(n % 1000));
            long millions = n / 1_000_000;
            string head = millions == 1 ? "eine Million" : German(millions) + " Millionen";
            return head + (n % 1_000_000 == 0 ? string.Empty : " " + German(n % 1_000_000));
        }

        private static readonly string[] s_enOnes = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
        private static readonly string[] s_enTens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

        private static string English(long n)
        {
            if (n < 20)
                return s_enOnes[n];
            if (n < 100)
                return s_enTens[n / 10] + (n % 10 == 0 ? string.Empty : "-" + s_enOnes[n % 10]);
            if (n < 1000)
                return s_enOnes[n / 100] + " hundred" + (n % 100 == 0 ? string.Empty : " " + English(n % 100));
            if (n < 1_000_000)
                return English(n / 1000) + " thousand" + (n % 1000 == 0 ? string.Empty : " " + English(n % 1000));
            return English(n / 1_000_000) + " million" + (n % 1_000_000 == 0 ? string.Empty : " " + English(n % 1_000_000));
        }

        /// <summary>The dates grouped by month with the default separators and formats.</summary>
        public static string DateListToString(this IEnumerable<DateTime> dates) => DateListToString(dates, null, null, null, null, null);

        /// <summary>
        /// Dates grouped by month: the days of a month (dayFormat, default "d.") joined by daySeparator, followed by the
        /// month (monthFormat, default "MMMM"; groupFormat instead when the year changes within the list), months joined
        /// by groupSeparator. E.g. "3., 5. März; 1. April".
        /// </summary>
        public static string DateListToString(this IEnumerable<DateTime> dates, string daySeparator, string groupSeparator, IFormatProvider provider,
            string dayFormat, string monthFormat, string groupFormat = null)
        {
            provider ??= CultureInfo.CurrentCulture;
            var list = dates.Select(d => d.Date).Distinct().OrderBy(d => d).ToList();
            bool severalYears = list.Select(d => d.Year).Distinct().Count() > 1;
            string labelFormat = severalYears && !string.IsNullOrEmpty(groupFormat) ? groupFormat : string.IsNullOrEmpty(monthFormat) ? "MMMM" : monthFormat;
            var groups = list.GroupBy(d => new { d.Year, d.Month }).Select(g =>
                string.Join(daySeparator ?? ", ", g.Select(d => d.ToString(string.IsNullOrEmpty(dayFormat) ? "d." : dayFormat, provider)))
                + " " + g.First().ToString(labelFormat, provider));
            return string.Join(groupSeparator ?? "; ", groups);
        }

        /// <summary>
        /// Points in time grouped by day: each written with <paramref name="format"/> (default "g"), those of one day
        /// joined by daySeparator, the days joined by groupSeparator.
        /// </summary>
        public static string DateTimeListToString(this IEnumerable<DateTime> dateTimes, string daySeparator, string groupSeparator, IFormatProvider provider, string format)
        {
            provider ??= CultureInfo.CurrentCulture;
            var groups = dateTimes.Distinct().OrderBy(d => d).GroupBy(d => d.Date)
                .Select(g => string.Join(daySeparator ?? ", ", g.Select(d => d.ToString(string.IsNullOrEmpty(format) ? "g" : format, provider))));
            return string.Join(groupSeparator ?? "; ", groups);
        }
    }
}
