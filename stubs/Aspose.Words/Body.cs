// Stand-in for Aspose.Words.Body (paid library, not served).
namespace Aspose.Words
{
    public class Body : Story
    {
        public Body(DocumentBase doc) : base(doc) { }
        public override NodeType NodeType => NodeType.Body;

        public void EnsureMinimum() { if (FirstParagraph == null) AppendChild(new Paragraph(Document)); }

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitBodyStart(this), () => visitor.VisitBodyEnd(this));
    }
}
