/*
 * Compares items by a key that a delegate takes from each item, using the given key comparer or
 * the default one; Equals and GetHashCode project through the same delegate, so items with equal
 * keys also hash alike.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Extensions.Linq
{
    /// <summary>
    /// Compares items by a key taken from them (e.g. for Union or Distinct by one property).
    /// </summary>
    public class ProjectionEqualityComparer<TSource, TKey> : IEqualityComparer<TSource>
    {
        private readonly Func<TSource, TKey> m_projection;
        private readonly IEqualityComparer<TKey> m_keyComparer;

        public ProjectionEqualityComparer(Func<TSource, TKey> projection, IEqualityComparer<TKey> keyComparer = null)
        {
            m_projection = projection ?? throw new ArgumentNullException(nameof(projection));
            m_keyComparer = keyComparer ?? EqualityComparer<TKey>.Default;
        }

        public bool Equals(TSource x, TSource y)
        {
            // A null item equals only another null and is never passed to the projection.
            if (x == null || y == null)
                return x == null && y == null;
            return m_keyComparer.Equals(m_projection(x), m_projection(y));
        }

        public int GetHashCode(TSource obj) => obj == null ? 0 : m_keyComparer.GetHashCode(m_projection(obj));
    }
}
