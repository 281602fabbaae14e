/*
 * Holds the rows in a fixed array, in the order given, beside a dictionary from each row's ID to
 * the row. Both are built once in the constructor. Reads by position go to the array, and key
 * lookups go to the dictionary. Every list member that would change the list throws
 * NotSupportedException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>A fixed list of rows in the given order that also finds a row by its primary key.</summary>
    public class IndexedDataClassList<T> : IReadOnlyList<T>, IList<T> where T : ts_DataBase
    {
        private readonly T[] m_items;
        private readonly Dictionary<int, T> m_byKey;

        public IndexedDataClassList(IEnumerable<T> items)
        {
            // The sequence is enumerated once into the array, so later changes to the source do
            // not show here.
            m_items = items.ToArray();
            m_byKey = new Dictionary<int, T>();
            // TryAdd keeps the first row of an ID: with rows 5, 8, 5 all three stay listed and
            // Count is 3, but key 5 finds the first.
            foreach (var item in m_items)
                m_byKey.TryAdd(item.ID, item);
        }

        public int Count => m_items.Length;
        public T this[int index] => m_items[index];

        public bool ContainsKey(int key) => m_byKey.ContainsKey(key);
        public bool TryGetValue(int key, out T value) => m_byKey.TryGetValue(key, out value);
        /// <summary>The row with the key; null when the list has none.</summary>
        public T GetValueByKey(int key) => m_byKey.TryGetValue(key, out var value) ? value : null;

        // Read as a list; the list cannot be changed.
        T IList<T>.this[int index] { get => m_items[index]; set => throw new System.NotSupportedException(); }
        bool ICollection<T>.IsReadOnly => true;
        /// <summary>
        /// Scans the array by the row's equality, not by its key.
        /// </summary>
        public int IndexOf(T item) => System.Array.IndexOf(m_items, item);
        public bool Contains(T item) => IndexOf(item) >= 0;
        public void CopyTo(T[] array, int arrayIndex) => m_items.CopyTo(array, arrayIndex);
        void IList<T>.Insert(int index, T item) => throw new System.NotSupportedException();
        void IList<T>.RemoveAt(int index) => throw new System.NotSupportedException();
        void ICollection<T>.Add(T item) => throw new System.NotSupportedException();
        void ICollection<T>.Clear() => throw new System.NotSupportedException();
        bool ICollection<T>.Remove(T item) => throw new System.NotSupportedException();

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)m_items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
