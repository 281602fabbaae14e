/*
 * Turns sequences into joined text and tests membership. Every JoinToString overload ends in the
 * one that takes a selector and JoinToStringOptions, which maps each item to text and then filters
 * and rewrites the texts in a fixed order before joining. The emptyText overloads run that join
 * first and only then check whether the source had items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Extensions
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Runs the action at once for each item, unlike the lazy LINQ operators.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>Whether the value is one of the given values.</summary>
        public static bool In<T>(this T value, params T[] values) => values.Contains(value);

        /// <summary>
        /// A null list counts as not containing the value.
        /// </summary>
        public static bool In<T>(this T value, IEnumerable<T> values) => values != null && values.Contains(value);

        /// <summary>The items' texts separated by ", ".</summary>
        public static string JoinToString<T>(this IEnumerable<T> source) => source.JoinToString(", ");

        /// <summary>
        /// A null item gives a null text, which string.Join writes as nothing, so the items 1,
        /// null, 2 join to "1, , 2".
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> source, string separator) =>
            source.JoinToString(separator, v => v?.ToString(), JoinToStringOptions.None);

        public static string JoinToString<T>(this IEnumerable<T> source, string separator, JoinToStringOptions options) =>
            source.JoinToString(separator, v => v?.ToString(), options);

        public static string JoinToString<T>(this IEnumerable<T> source, string separator, Func<T, string> selector) =>
            source.JoinToString(separator, selector, JoinToStringOptions.None);

        /// <summary>As JoinToString(separator, selector), but <paramref name="emptyText"/> when there is no item.</summary>
        public static string JoinToString<T>(this IEnumerable<T> source, string separator, Func<T, string> selector, string emptyText)
        {
            string text = source.JoinToString(separator, selector, JoinToStringOptions.None);
            // emptyText replaces the result only for a source with no items; a single item whose
            // text is "" still gives "". Any enumerates the source a second time.
            return text.Length == 0 && (source == null || !source.Any()) ? emptyText : text;
        }

        /// <summary>With <paramref name="distinct"/> each text once.</summary>
        public static string JoinToString<T>(this IEnumerable<T> source, string separator, bool distinct, Func<T, string> selector) =>
            source.JoinToString(separator, selector, distinct ? JoinToStringOptions.Distinct : JoinToStringOptions.None);

        /// <summary>With <paramref name="distinct"/> each text once; <paramref name="emptyText"/> when there is no item.</summary>
        public static string JoinToString<T>(this IEnumerable<T> source, string separator, bool distinct, Func<T, string> selector, string emptyText)
        {
            string text = source.JoinToString(separator, distinct, selector);
            return text.Length == 0 && (source == null || !source.Any()) ? emptyText : text;
        }

        /// <summary>The texts of the items joined by <paramref name="separator"/>, filtered and written as the options say.</summary>
        public static string JoinToString<T>(this IEnumerable<T> source, string separator, Func<T, string> selector, JoinToStringOptions options)
        {
            if (source == null)
                return string.Empty;
            IEnumerable<string> values = source.Select(selector);
            // Nulls become "" before the filters run, so with UnknownToEmpty, SkipNull has no
            // effect and SkipEmpty drops them.
            if (options.HasFlag(JoinToStringOptions.UnknownToEmpty))
                values = values.Select(v => v ?? string.Empty);
            if (options.HasFlag(JoinToStringOptions.DecodeWhitespaceCodes))
                values = values.Select(ts_String.DecodeWhitespaceCodes);
            if (options.HasFlag(JoinToStringOptions.SkipNull))
                values = values.Where(v => v != null);
            // SkipEmpty and SkipWhiteSpace keep nulls, and only SkipNull removes them.
            // SkipWhiteSpace drops "  " but keeps "", which only SkipEmpty drops.
            if (options.HasFlag(JoinToStringOptions.SkipEmpty))
                values = values.Where(v => v == null || v.Length > 0);
            if (options.HasFlag(JoinToStringOptions.SkipWhiteSpace))
                values = values.Where(v => v == null || v.Length == 0 || v.Trim().Length > 0);
            // Distinct comes after the filters and uses ordinal, case-sensitive equality, so "A"
            // and "a" both stay.
            if (options.HasFlag(JoinToStringOptions.Distinct))
                values = values.Distinct();
            var list = values.ToList();
            if (options.HasFlag(JoinToStringOptions.ValidateValuesAsIntegerArray))
            {
                // A null text also fails to parse, but FirstOrDefault would return null for it as
                // if nothing were wrong; that is why Contains(null) is checked as well. The texts
                // "1" and "x" throw with 'x'.
                var wrong = list.FirstOrDefault(v => !long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));
                if (wrong != null || list.Contains(null))
                    throw new ArgumentException($"'{wrong}' is not an integer.", nameof(source));
            }
            // Quotes are added after validation, so 12 is checked bare and written as "12".
            if (options.HasFlag(JoinToStringOptions.Quotes))
                list = list.Select(v => "\"" + v + "\"").ToList();
            return string.Join(separator, list);
        }
    }
}
