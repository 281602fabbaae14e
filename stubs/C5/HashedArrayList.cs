// Stand-in for C5.HashedArrayList<T> (the C5 collections library, not served): a list in insertion order that holds
// each item once, over a .NET list and hash set. The product carries C5 inside its framework as Jalbeno.Framework.C5:
// 016 imports it by that name, and 007's "using C5;" inside namespace Jalbeno.Framework.Tools resolves to it.
using System.Collections;
using System.Collections.Generic;

namespace Jalbeno.Framework.C5
{
    public class HashedArrayList<T> : IEnumerable<T>
    {
        private readonly List<T> m_items;
        private readonly HashSet<T> m_set = new HashSet<T>();

        public HashedArrayList() : this(8) { }
        public HashedArrayList(int capacity) { m_items = new List<T>(capacity); }

        public int Count => m_items.Count;
        public T this[int index] => m_items[index];

        /// <returns>false when the item is already in the list; it is then not added again.</returns>
        public bool Add(T item)
        {
            if (!m_set.Add(item)) return false;
            m_items.Add(item);
            return true;
        }

        public bool Contains(T item) => m_set.Contains(item);
        public int IndexOf(T item) => m_items.IndexOf(item);
        public void Sort() => m_items.Sort();
        public void Sort(IComparer<T> comparer) => m_items.Sort(comparer);

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
