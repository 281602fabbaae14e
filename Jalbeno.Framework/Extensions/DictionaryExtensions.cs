using System.Collections.Generic;

namespace Jalbeno.Framework.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>The value of the key, or <paramref name="defaultValue"/> if the key is missing (or the dictionary null).</summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
            dictionary != null && key != null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;

        public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
            ((IDictionary<TKey, TValue>)dictionary).GetOrDefault(key, defaultValue);

        /// <summary>Adds the pairs of <paramref name="items"/>; a key already there takes the new value.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            if (items == null)
                return;
            foreach (var item in items)
                dictionary[item.Key] = item.Value;
        }
    }
}
