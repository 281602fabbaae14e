// Stand-in for Aspose.Words.TabStopCollection (paid library, not served).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words
{
    public class TabStopCollection : IEnumerable<TabStop>
    {
        private List<TabStop> m_tabs = new List<TabStop>();
        public int Count => m_tabs.Count;
        public TabStop this[int index] => m_tabs[index];
        public void Add(TabStop tabStop) { m_tabs.RemoveAll(t => t.Position == tabStop.Position); m_tabs.Add(tabStop); m_tabs.Sort((a, b) => a.Position.CompareTo(b.Position)); }
        public void Add(double position, TabAlignment alignment, TabLeader leader) => Add(new TabStop(position, alignment, leader));
        public void Clear() => m_tabs.Clear();
        internal TabStopCollection Copy() => new TabStopCollection { m_tabs = m_tabs.ToList() };
        public IEnumerator<TabStop> GetEnumerator() => m_tabs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
