// Stand-in for Aspose.Words.Paragraph (paid library, not served).
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public class Paragraph : CompositeNode
    {
        public Paragraph(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Paragraph;
        public ParagraphFormat ParagraphFormat { get; private set; } = new ParagraphFormat();
        public Font ParagraphBreakFont { get; private set; } = new Font();
        public RunCollection Runs => new RunCollection(this);
        public Story ParentStory => GetAncestor(typeof(Story)) as Story;
        public Section ParentSection => (Section)GetAncestor(NodeType.Section);
        public bool IsEndOfCell => ParentNode is Cell && ParentNode.LastChild == this;

        protected override void CloneFormats()
        {
            ParagraphFormat = ParagraphFormat.Copy();
            ParagraphBreakFont = ParagraphBreakFont.Copy();
        }


        public override string GetText() => base.GetText() + (IsEndOfCell ? ControlChar.Cell : ControlChar.ParagraphBreak);

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitParagraphStart(this), () => visitor.VisitParagraphEnd(this));
    }
}
