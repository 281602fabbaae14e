// Stand-in for C5.SortedArray<T> (the C5 collections library, not served): a list kept in the order of its comparer,
// over a .NET list. Like C5's, it is a set: an item the comparer finds equal to one held is not added.
using System.Collections;
using System.Collections.Generic;

namespace Jalbeno.Framework.C5
{
    public class SortedArray<T> : IEnumerable<T>
    {
        private readonly List<T> m_items = new List<T>();
        private readonly IComparer<T> m_comparer;

        public SortedArray(IComparer<T> comparer) { m_comparer = comparer; }

        public int Count => m_items.Count;
        public T this[int index] => m_items[index];

        public bool Add(T item)
        {
            var index = m_items.BinarySearch(item, m_comparer);
            if (index >= 0) return false;
            m_items.Insert(~index, item);
            return true;
        }

        public void RemoveAt(int index) => m_items.RemoveAt(index);

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
