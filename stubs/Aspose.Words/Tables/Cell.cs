// Stand-in for Aspose.Words.Tables.Cell (paid library, not served).
namespace Aspose.Words.Tables
{
    public class Cell : Story
    {
        public Cell(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Cell;
        public Row ParentRow => ParentNode as Row;
        public CellFormat CellFormat { get; private set; } = new CellFormat();

        protected override void CloneFormats() => CellFormat = CellFormat.Copy();

        public void EnsureMinimum() { if (FirstParagraph == null) AppendChild(new Paragraph(Document)); }

        public override string GetText() => FirstChild == null ? ControlChar.Cell : base.GetText();

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitCellStart(this), () => visitor.VisitCellEnd(this));
    }
}
