// Stand-in for Aspose.Words.Tables.Row (paid library, not served).
namespace Aspose.Words.Tables
{
    public class Row : CompositeNode
    {
        public Row(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Row;
        public CellCollection Cells => new CellCollection(this);
        public Cell FirstCell => (Cell)GetChild(NodeType.Cell, 0, false);
        public Cell LastCell => (Cell)GetChild(NodeType.Cell, -1, false);
        public Table ParentTable => ParentNode as Table;
        public RowFormat RowFormat { get; private set; } = new RowFormat();

        protected override void CloneFormats() => RowFormat = RowFormat.Copy();

        public void EnsureMinimum()
        {
            if (FirstCell == null) AppendChild(new Cell(Document));
            FirstCell.EnsureMinimum();
        }

        public override string GetText() => base.GetText() + ControlChar.Cell;

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitRowStart(this), () => visitor.VisitRowEnd(this));
    }
}
