using System;
using System.Collections.Generic;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Compares by a given predicate. The predicate need not agree with any hash (e.g. overlapping periods), so all
    /// items share one hash code and every pair is compared by the predicate.
    /// </summary>
    public class DynamicEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> m_equals;

        public DynamicEqualityComparer(Func<T, T, bool> equals)
        {
            m_equals = equals ?? throw new ArgumentNullException(nameof(equals));
        }

        public bool Equals(T x, T y)
        {
            if (x == null || y == null) return x == null && y == null;
            return m_equals(x, y);
        }

        public int GetHashCode(T obj) => 0;
    }
}
