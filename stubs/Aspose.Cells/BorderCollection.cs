// Stand-in for Aspose.Cells.BorderCollection (paid library, not served).
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class BorderCollection
    {
        private Dictionary<BorderType, Border> m_borders = new Dictionary<BorderType, Border>();

        public Border this[BorderType borderType]
        {
            get
            {
                if (!m_borders.TryGetValue(borderType, out var border)) m_borders[borderType] = border = new Border();
                return border;
            }
        }

        internal BorderCollection Clone() => new BorderCollection { m_borders = m_borders.ToDictionary(p => p.Key, p => p.Value.Clone()) };
    }
}
