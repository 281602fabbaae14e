// Stand-in for Aspose.Words.NodeCollection (paid library, not served): a live view of the nodes of one type under a node.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words
{
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly CompositeNode m_container;
        private readonly NodeType m_type;
        private readonly bool m_deep;

        internal NodeCollection(CompositeNode container, NodeType type, bool deep)
        {
            m_container = container;
            m_type = type;
            m_deep = deep;
        }

        private List<Node> Items()
        {
            var result = new List<Node>();
            Collect(m_container, result);
            return result;
        }

        private void Collect(CompositeNode parent, List<Node> result)
        {
            foreach (var child in parent.Children)
            {
                if (m_type == NodeType.Any || child.NodeType == m_type) result.Add(child);
                if (m_deep && child is CompositeNode composite) Collect(composite, result);
            }
        }

        public int Count => Items().Count;

        public Node this[int index]
        {
            get { var items = Items(); if (index < 0) index += items.Count; return index >= 0 && index < items.Count ? items[index] : null; }
        }

        public int IndexOf(Node node) => Items().IndexOf(node);
        public bool Contains(Node node) => Items().Contains(node);

        public void Add(Node node) => m_container.AppendChild(node);

        public void Insert(int index, Node node)
        {
            var items = Items();
            if (index < items.Count) items[index].ParentNode.InsertBefore(node, items[index]);
            else m_container.AppendChild(node);
        }

        public void Remove(Node node) => node.Remove();
        public void RemoveAt(int index) => this[index]?.Remove();
        public void Clear() { foreach (var node in Items()) node.Remove(); }
        public Node[] ToArray() => Items().ToArray();

        public IEnumerator<Node> GetEnumerator() => Items().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
