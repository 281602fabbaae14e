// Stand-in for Aspose.Words.Section (paid library, not served).
namespace Aspose.Words
{
    public class Section : CompositeNode
    {
        public Section(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Section;
        public Body Body => (Body)GetChild(NodeType.Body, 0, false);
        public HeaderFooterCollection HeadersFooters => new HeaderFooterCollection(this);
        public PageSetup PageSetup { get; private set; } = new PageSetup();

        protected override void CloneFormats() => PageSetup = PageSetup.Copy();

        public void EnsureMinimum()
        {
            if (Body == null) AppendChild(new Body(Document));
            if (Body.FirstParagraph == null) Body.AppendChild(new Paragraph(Document));
        }

        /// <summary>
        /// Leaves no paragraph in the body; Aspose.Words keeps one empty paragraph for the section
        /// break.
        /// </summary>
        public void ClearContent() => Body?.RemoveAllChildren();

        public void AppendContent(Section sourceSection)
        {
            EnsureMinimum();
            foreach (var node in sourceSection.Body) Body.AppendChild(((DocumentBase)Document).ImportNode(node, true));
        }

        public override string GetText() => Body?.GetText() + ControlChar.SectionBreak;

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitSectionStart(this), () => visitor.VisitSectionEnd(this));
    }
}
