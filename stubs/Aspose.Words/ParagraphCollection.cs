// Stand-in for Aspose.Words.ParagraphCollection (paid library, not served): a live view of the paragraphs under a node.
namespace Aspose.Words
{
    public class ParagraphCollection : NodeCollection
    {
        internal ParagraphCollection(CompositeNode c) : base(c, NodeType.Paragraph, false) { }
        public new Paragraph this[int index] => (Paragraph)base[index];
        public new System.Collections.Generic.IEnumerator<Paragraph> GetEnumerator() => System.Linq.Enumerable.Cast<Paragraph>(ToArray()).GetEnumerator();
    }
}
