// Stand-in for Aspose.Words.HeaderFooterCollection (paid library, not served).
namespace Aspose.Words
{
    public class HeaderFooterCollection : NodeCollection
    {
        internal HeaderFooterCollection(Section section) : base(section, NodeType.HeaderFooter, false) { }

        public new HeaderFooter this[int index] => (HeaderFooter)base[index];

        public HeaderFooter this[HeaderFooterType type]
        {
            get { foreach (HeaderFooter hf in this) if (hf.HeaderFooterType == type) return hf; return null; }
        }
    }
}
