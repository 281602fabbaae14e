/*
 * Orders repertoire items by a configurable sequence of role criteria. The first criterion that
 * tells two items apart decides the order. With no criteria, items are ordered by role position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.Core.DataModel;

namespace Jalbeno.Core.FieldConverter
{
    public class RepertoireItemComparer : IComparer<RepertoireItem>
    {
        private readonly List<RepertoireSorting> m_sortings;

        public RepertoireItemComparer(List<RepertoireSorting> sortings)
        {
            m_sortings = sortings;
        }
        
        public int Compare(RepertoireItem x, RepertoireItem y)
        {
            if (m_sortings == null || m_sortings.Count == 0)
                return Compare(x, y, RepertoireSorting.RoleSort);

            var result = 0;

            // Criteria are tried in list order. For example, with RoleName then RoleSort, two
            // roles with equal names are ordered by position.
            foreach (var sorting in m_sortings)
            {
                result = Compare(x, y, sorting);
                if (result != 0) break;
            }

            return result;
        }
        
        private int Compare(RepertoireItem x, RepertoireItem y, RepertoireSorting roleSort)
        {
            // When either item has no role, the role names are compared instead and the chosen
            // criterion is ignored.
            if (x.Role == null || y.Role == null)
                return x.RoleName.CompareTo(y.RoleName);

            switch (roleSort)
            {
                case RepertoireSorting.RoleSort:
                    return x.Role!.Pos.CompareTo(y.Role!.Pos);
                case RepertoireSorting.RoleName:
                    // Names are compared in the current culture ignoring case, so "anna" and
                    // "Anna" are equal and the next criterion decides.
                    return CultureInfo.CurrentCulture.CompareInfo.Compare(x.Role!.Name, 0, y.Role!.Name, 0, CompareOptions.IgnoreCase);
                case RepertoireSorting.RoleLeporello:
                    return x.Role!.Leporello.CompareTo(y.Role!.Leporello);
                case RepertoireSorting.RolePlacard:
                    return x.Role!.Plakat.CompareTo(y.Role!.Plakat);
                default:
                    throw new ArgumentOutOfRangeException(nameof(roleSort), roleSort, null);
            }
        }
    }
}
