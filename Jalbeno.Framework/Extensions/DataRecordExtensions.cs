using System;
using System.Data;

namespace Jalbeno.Framework.Extensions
{
    public static class DataRecordExtensions
    {
        /// <summary>
        /// The column's value as T; a NULL gives the empty value (an empty string, else default(T)). Numbers of another
        /// width (a bit or tinyint read as int) are converted.
        /// </summary>
        public static T GetValueOrEmpty<T>(this IDataRecord record, int ordinal)
        {
            var value = record.GetValue(ordinal);
            if (value == null || value == DBNull.Value)
            {
                return typeof(T) == typeof(string) ? (T)(object)string.Empty : default;
            }

            if (value is T typed)
            {
                return typed;
            }

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, target);
        }
    }
}
