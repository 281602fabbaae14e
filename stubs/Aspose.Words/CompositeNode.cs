// Stand-in for Aspose.Words.CompositeNode (paid library, not served): a node holding child nodes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Aspose.Words
{
    public abstract class CompositeNode : Node, IEnumerable<Node>
    {
        protected CompositeNode(DocumentBase doc) : base(doc) { }

        internal List<Node> Children { get; private set; } = new List<Node>();

        public override bool IsComposite => true;
        public Node FirstChild => Children.Count > 0 ? Children[0] : null;
        public Node LastChild => Children.Count > 0 ? Children[Children.Count - 1] : null;
        public bool HasChildNodes => Children.Count > 0;
        public int Count => Children.Count;
        public NodeCollection ChildNodes => GetChildNodes(NodeType.Any, false);

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep) => new NodeCollection(this, nodeType, isDeep);

        public Node GetChild(NodeType nodeType, int index, bool isDeep) => GetChildNodes(nodeType, isDeep)[index];

        public int IndexOf(Node child) => Children.IndexOf(child);

        // Only the descendant paths "//*" and "//NodeType" are understood.
        public NodeList SelectNodes(string xpath)
        {
            var name = xpath.StartsWith("//") ? xpath.Substring(2) : xpath;
            var nodes = GetChildNodes(NodeType.Any, true).Where(n => name == "*" || n.NodeType.ToString() == name);
            return new NodeList(nodes.ToList());
        }

        public Node AppendChild(Node newChild) => InsertAt(Children.Count, newChild);
        public Node InsertAfter(Node newChild, Node refChild) => InsertAt(refChild == null ? 0 : Children.IndexOf(refChild) + 1, newChild);
        public Node InsertBefore(Node newChild, Node refChild) => InsertAt(refChild == null ? Children.Count : Children.IndexOf(refChild), newChild);

        public Node RemoveChild(Node oldChild)
        {
            var callback = Document?.NodeChangingCallback;
            var args = new NodeChangingArgs(oldChild, NodeChangingAction.Remove);
            callback?.NodeRemoving(args);
            Children.Remove(oldChild);
            oldChild.ParentNode = null;
            callback?.NodeRemoved(args);
            return oldChild;
        }

        public void RemoveAllChildren() { foreach (var child in Children.ToList()) RemoveChild(child); }

        /// <summary>
        /// Accepts a node from any document without checking which one created it, unlike
        /// Aspose.Words, which throws when the new child comes from another document and was not
        /// imported.
        /// </summary>
        internal Node InsertAt(int index, Node newChild)
        {
            if (newChild.ParentNode != null)
            {
                if (newChild.ParentNode == this && Children.IndexOf(newChild) < index) index--;
                newChild.Remove();
            }
            var callback = Document?.NodeChangingCallback;
            var args = new NodeChangingArgs(newChild, NodeChangingAction.Insert);
            callback?.NodeInserting(args);
            Children.Insert(index, newChild);
            newChild.ParentNode = this;
            callback?.NodeInserted(args);
            return newChild;
        }

        internal void CloneChildren(CompositeNode source, bool deep)
        {
            Children = new List<Node>();
            if (!deep) return;
            foreach (var child in source.Children)
            {
                var clone = child.Clone(true);
                clone.ParentNode = this;
                Children.Add(clone);
            }
        }

        internal void SetDocument(DocumentBase doc)
        {
            Document = doc;
            foreach (var child in Children)
            {
                child.Document = doc;
                (child as CompositeNode)?.SetDocument(doc);
            }
        }

        public override string GetText()
        {
            var sb = new StringBuilder();
            foreach (var child in Children) sb.Append(child.GetText());
            return sb.ToString();
        }

        internal bool AcceptChildren(DocumentVisitor visitor)
        {
            foreach (var child in Children.ToList())
                if (!child.Accept(visitor)) return false;
            return true;
        }

        // Visits this node, its children and its end in the order the visitor expects.
        internal bool AcceptCore(DocumentVisitor visitor, VisitorAction start, System.Func<VisitorAction> end)
        {
            if (start == VisitorAction.Stop) return false;
            if (start == VisitorAction.SkipThisNode) return true;
            if (!AcceptChildren(visitor)) return false;
            return end() != VisitorAction.Stop;
        }

        public IEnumerator<Node> GetEnumerator() => Children.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
