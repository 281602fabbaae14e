// Stand-in for Aspose.Cells.HorizontalPageBreakCollection (paid library, not served).
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class HorizontalPageBreakCollection
    {
        private readonly List<int> m_rows = new List<int>();
        public int Count => m_rows.Count;
        public int Add(int row) { m_rows.Add(row); return m_rows.Count - 1; }
        public void Clear() => m_rows.Clear();
    }
}
