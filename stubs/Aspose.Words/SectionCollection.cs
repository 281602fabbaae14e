// Stand-in for Aspose.Words.SectionCollection (paid library, not served): a live view of the sections under a node.
namespace Aspose.Words
{
    public class SectionCollection : NodeCollection
    {
        internal SectionCollection(CompositeNode c) : base(c, NodeType.Section, false) { }
        public new Section this[int index] => (Section)base[index];
        public new System.Collections.Generic.IEnumerator<Section> GetEnumerator() => System.Linq.Enumerable.Cast<Section>(ToArray()).GetEnumerator();
        public new Section[] ToArray() => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Section>(base.ToArray()));
    }
}
