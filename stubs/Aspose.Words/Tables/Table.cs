// Stand-in for Aspose.Words.Tables.Table (paid library, not served).
namespace Aspose.Words.Tables
{
    public class Table : CompositeNode
    {
        public Table(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Table;
        public RowCollection Rows => new RowCollection(this);
        public Row FirstRow => (Row)GetChild(NodeType.Row, 0, false);
        public double LeftIndent { get; set; }
        public PreferredWidth PreferredWidth { get; set; } = PreferredWidth.Auto;
        public bool AllowAutoFit { get; set; } = true;
        public TableAlignment Alignment { get; set; }

        /// <summary>
        /// Changes nothing here; Aspose.Words resizes the table and resets AllowAutoFit or
        /// PreferredWidth by behavior.
        /// </summary>
        public void AutoFit(AutoFitBehavior behavior) { }

        public void EnsureMinimum()
        {
            if (FirstRow == null) AppendChild(new Row(Document));
            FirstRow.EnsureMinimum();
        }

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitTableStart(this), () => visitor.VisitTableEnd(this));
    }
}
