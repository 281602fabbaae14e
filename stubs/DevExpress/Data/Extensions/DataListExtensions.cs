// Stand-in for the FindIndex extension of DevExpress.Data.Extensions (DevExpress, not served).
using System;
using System.Collections.Generic;

namespace DevExpress.Data.Extensions
{
    public static class DataListExtensions
    {
        /// <returns>The position of the first item that matches, or -1.</returns>
        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item)) return index;
                index++;
            }
            return -1;
        }
    }
}
