// Stand-in for Aspose.Words.Inline (paid library, not served): a node that sits in a paragraph and carries a font.
namespace Aspose.Words
{
    public abstract class Inline : Node
    {
        protected Inline(DocumentBase doc) : base(doc) { }

        public Font Font { get; private set; } = new Font();
        public Paragraph ParentParagraph => ParentNode as Paragraph;

        protected override void CloneFormats() => Font = Font.Copy();
    }
}
