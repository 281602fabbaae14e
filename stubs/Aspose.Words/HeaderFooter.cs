// Stand-in for Aspose.Words.HeaderFooter (paid library, not served). Headers and footers are kept in the tree; a
// section's text, and so the saved text, is its body's.
namespace Aspose.Words
{
    public class HeaderFooter : Story
    {
        public HeaderFooter(DocumentBase doc, HeaderFooterType headerFooterType) : base(doc) { HeaderFooterType = headerFooterType; }

        public override NodeType NodeType => NodeType.HeaderFooter;
        public HeaderFooterType HeaderFooterType { get; }

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitHeaderFooterStart(this), () => visitor.VisitHeaderFooterEnd(this));
    }
}
