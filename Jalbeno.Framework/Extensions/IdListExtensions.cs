using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    /// <summary>
    /// Ids as a comma separated list for query filters ("3,7,12"), each id once.
    /// </summary>
    public static class IdListExtensions
    {
        /// <summary>The ids joined by ","; an empty list gives <paramref name="emptyValue"/> if one is given (e.g. -1, an id no row has), else "".</summary>
        public static string JoinIdString(this IEnumerable<int> ids, int? emptyValue = null)
        {
            var list = (ids ?? Enumerable.Empty<int>()).Distinct().ToList();
            if (list.Count == 0)
                return emptyValue?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
            return string.Join(",", list.Select(id => id.ToString(CultureInfo.InvariantCulture)));
        }

        public static string JoinIdString<T>(this IEnumerable<T> items, Func<T, int> id, int? emptyValue = null) =>
            (items ?? Enumerable.Empty<T>()).Select(id).JoinIdString(emptyValue);

        /// <summary>Items without id are left out.</summary>
        public static string JoinIdString<T>(this IEnumerable<T> items, Func<T, int?> id, int? emptyValue = null) =>
            (items ?? Enumerable.Empty<T>()).Select(id).Where(i => i.HasValue).Select(i => i.Value).JoinIdString(emptyValue);
    }
}
