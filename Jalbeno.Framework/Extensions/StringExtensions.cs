using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    /// <summary>
    /// Joining and comparing texts. The Add* methods leave out an empty part together with its separator.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Both texts separated by <paramref name="separator"/> (none if not given); an empty text is left out.</summary>
        public static string Add(this string text, string value, string separator = null)
        {
            if (string.IsNullOrEmpty(value))
                return text ?? string.Empty;
            if (string.IsNullOrEmpty(text))
                return value;
            return text + separator + value;
        }

        /// <summary>The value between <paramref name="prefix"/> and <paramref name="suffix"/> appended to the text; an empty value is left out with both.</summary>
        public static string Add(this string text, string value, string prefix, string suffix) =>
            string.IsNullOrEmpty(value) ? text ?? string.Empty : text + prefix + value + suffix;

        public static string AddWithSpace(this string text, string value) => text.Add(value, " ");

        public static string AddLine(this string text, string value) => text.Add(value, Environment.NewLine);

        /// <summary>"text (value)"; without a value the text alone.</summary>
        public static string AddWithBrackets(this string text, string value) =>
            string.IsNullOrEmpty(value) ? text ?? string.Empty : text.AddWithSpace("(" + value + ")");

        /// <summary>"text (value, value2)"; empty values left out.</summary>
        public static string AddWithBrackets(this string text, string value, string value2) => text.AddWithBrackets(value.Add(value2, ", "));

        /// <summary>Equal ignoring case; two nulls are equal.</summary>
        public static bool EqualsIC(this string text, string other) => string.Equals(text, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>The text without accents and other diacritics ("Müller" gives "Muller").</summary>
        public static string RemoveDiacritics(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var decomposed = text.Normalize(System.Text.NormalizationForm.FormD);
            var kept = decomposed.Where(c => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark);
            return new string(kept.ToArray()).Normalize(System.Text.NormalizationForm.FormC);
        }

        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        /// <summary>Whether the collection is null or holds no item.</summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

        public static bool ContainsIC(this string text, string value) => text != null && value != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>The first <paramref name="length"/> characters, the whole text if it is shorter.</summary>
        public static string Left(this string text, int length) =>
            text == null ? null : text.Length <= length ? text : text.Substring(0, Math.Max(0, length));

        /// <summary>The last <paramref name="length"/> characters, the whole text if it is shorter.</summary>
        public static string Right(this string text, int length) =>
            text == null ? null : text.Length <= length ? text : text.Substring(text.Length - Math.Max(0, length));

        public static bool EqualsAnyIC(this string text, params string[] values) => text.EqualsAnyIC((IEnumerable<string>)values);

        public static bool EqualsAnyIC(this string text, IEnumerable<string> values) => values != null && values.Any(v => text.EqualsIC(v));
    }
}
