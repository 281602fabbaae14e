// Stand-in for Aspose.Words.Node (paid library, not served): a node of the in-memory document tree.
using System;
using System.Text;

namespace Aspose.Words
{
    public abstract class Node
    {
        protected Node(DocumentBase doc) { Document = doc; }

        public DocumentBase Document { get; internal set; }
        public CompositeNode ParentNode { get; internal set; }
        public abstract NodeType NodeType { get; }
        public virtual bool IsComposite => false;
        public Range Range => new Range(this);

        public Node NextSibling
        {
            get { if (ParentNode == null) return null; int i = ParentNode.Children.IndexOf(this); return i + 1 < ParentNode.Children.Count ? ParentNode.Children[i + 1] : null; }
        }

        public Node PreviousSibling
        {
            get { if (ParentNode == null) return null; int i = ParentNode.Children.IndexOf(this); return i > 0 ? ParentNode.Children[i - 1] : null; }
        }

        public void Remove() => ParentNode?.RemoveChild(this);

        public virtual string GetText() => string.Empty;

        /// <summary>
        /// Any format other than Text gives the raw GetText string in this stub, unlike
        /// Aspose.Words, which exports the node in the format asked for, such as HTML.
        /// </summary>
        public string ToString(SaveFormat format) => format == SaveFormat.Text ? DocumentText.ToPlain(GetText()) : GetText();

        public Node Clone(bool isCloneChildren)
        {
            var clone = (Node)MemberwiseClone();
            clone.ParentNode = null;
            clone.CloneFormats();
            if (clone is CompositeNode composite) composite.CloneChildren((CompositeNode)this, isCloneChildren);
            return clone;
        }

        protected virtual void CloneFormats() { }

        public abstract bool Accept(DocumentVisitor visitor);

        public CompositeNode GetAncestor(NodeType ancestorType)
        {
            for (var p = ParentNode; p != null; p = p.ParentNode) if (p.NodeType == ancestorType) return p;
            return null;
        }

        public CompositeNode GetAncestor(Type ancestorType)
        {
            for (var p = ParentNode; p != null; p = p.ParentNode) if (ancestorType.IsInstanceOfType(p)) return p;
            return null;
        }

        public Node NextPreOrder(Node rootNode)
        {
            if (this is CompositeNode c && c.FirstChild != null) return c.FirstChild;
            for (Node n = this; n != null && n != rootNode; n = n.ParentNode)
                if (n.NextSibling != null) return n.NextSibling;
            return null;
        }

        public Node PreviousPreOrder(Node rootNode)
        {
            if (this == rootNode) return null;
            Node prev = PreviousSibling;
            if (prev == null) return ParentNode;
            while (prev is CompositeNode c && c.LastChild != null) prev = c.LastChild;
            return prev;
        }

        internal static VisitorAction Leave(VisitorAction action) => action == VisitorAction.SkipThisNode ? VisitorAction.Continue : action;
    }
}
