// Stand-in for Aspose.Words.Story (paid library, not served): a body or header/footer holding paragraphs and tables.
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public abstract class Story : CompositeNode
    {
        protected Story(DocumentBase doc) : base(doc) { }

        public ParagraphCollection Paragraphs => new ParagraphCollection(this);
        public TableCollection Tables => new TableCollection(this);
        public Paragraph FirstParagraph => (Paragraph)GetChild(NodeType.Paragraph, 0, false);
        public Paragraph LastParagraph => (Paragraph)GetChild(NodeType.Paragraph, -1, false);
        public Section ParentSection => ParentNode as Section;
    }
}
