using System.Collections.Generic;

namespace Jalbeno.Framework.Extensions
{
    public static class ICollectionExtensions
    {
        /// <summary>Adds every item to the collection (a set keeps each item once); null items are added like any other.</summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items) collection.Add(item);
        }
    }
}
