// Stand-in for Aspose.Words.NodeList (paid library, not served): the nodes an XPath selection found.
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Words
{
    public class NodeList : IEnumerable<Node>
    {
        private readonly List<Node> m_nodes;
        internal NodeList(List<Node> nodes) { m_nodes = nodes; }
        public int Count => m_nodes.Count;
        public Node this[int index] => m_nodes[index];
        public Node[] ToArray() => m_nodes.ToArray();
        public IEnumerator<Node> GetEnumerator() => m_nodes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
