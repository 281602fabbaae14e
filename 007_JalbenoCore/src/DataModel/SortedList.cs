using System;
using System.Collections.Generic;

namespace Jalbeno.Core.DataModel
{
    /// <summary>A list that keeps its items in their natural order: Add inserts after the items that compare equal or less.</summary>
    public class SortedList<T> : List<T> where T : IComparable
    {
        public new void Add(T item)
        {
            int index = Count;
            while (index > 0 && this[index - 1].CompareTo(item) > 0)
                index--;
            Insert(index, item);
        }
    }
}
