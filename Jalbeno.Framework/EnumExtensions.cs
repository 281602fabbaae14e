using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Jalbeno
{
    /// <summary>
    /// Enum and value helpers. In the namespace Jalbeno so that every part sees them without a using (their callers name none).
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>The number of the enum value.</summary>
        public static int GetVal(this Enum value) => Convert.ToInt32(value);

        /// <summary>The display text of the value through the enum's TypeConverter (localized where it has one).</summary>
        public static string ConvertToString(this Enum value)
        {
            if (value == null)
                return string.Empty;
            var converter = TypeDescriptor.GetConverter(value.GetType());
            return converter.ConvertToString(value) ?? value.ToString();
        }

        /// <summary>The text of the value's Description attribute, else its display text.</summary>
        public static string GetLocalizedDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description != null ? description.Description : value.ConvertToString();
        }

        /// <summary>Whether any of the given flags is set in the value.</summary>
        public static bool HasAnyValue(this Enum value, params Enum[] flags) => flags.Any(value.HasFlag);

        /// <summary>Whether the value equals one of the given values.</summary>
        public static bool EqualsAny<T>(this T value, IEnumerable<T> values) => values != null && values.Contains(value);

        public static bool EqualsAny<T>(this T value, params T[] values) => value.EqualsAny((IEnumerable<T>)values);

        /// <summary>True when every bit of the flag is set (a zero flag only matches a zero value), as the typed permission overloads.</summary>
        public static bool IsFlaggedWith<T>(this T value, T flag) where T : struct, Enum
        {
            var f = Convert.ToInt64(flag);
            return f == 0 ? Convert.ToInt64(value) == 0 : (Convert.ToInt64(value) & f) == f;
        }

        /// <summary>As for a value; no value has no flag.</summary>
        public static bool IsFlaggedWith<T>(this T? value, T flag) where T : struct, Enum => value.HasValue && value.Value.IsFlaggedWith(flag);

        /// <summary>The value with the flag's bits set as well.</summary>
        public static T SetFlagg<T>(this T value, T flag) where T : struct, Enum
            => (T)Enum.ToObject(typeof(T), Convert.ToInt64(value) | Convert.ToInt64(flag));

        /// <summary>Whether the nullable value has a value that equals one of the given values.</summary>
        public static bool EqualsAny<T>(this T? value, IEnumerable<T> values) where T : struct => value.HasValue && value.Value.EqualsAny(values);

        /// <summary>Whether the value equals none of the given values.</summary>
        public static bool EqualsNone<T>(this T value, IEnumerable<T> values) => values == null || !values.Contains(value);

        public static bool EqualsNone<T>(this T value, params T[] values) => value.EqualsNone((IEnumerable<T>)values);
    }
}
