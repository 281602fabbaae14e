// Stand-in for Aspose.Words.Run (paid library, not served): a piece of text.
namespace Aspose.Words
{
    public class Run : Inline
    {
        public Run(DocumentBase doc) : base(doc) { }
        public Run(DocumentBase doc, string text) : base(doc) { Text = text; }

        public override NodeType NodeType => NodeType.Run;
        public string Text { get; set; } = string.Empty;

        public override string GetText() => Text;

        public override bool Accept(DocumentVisitor visitor) => visitor.VisitRun(this) != VisitorAction.Stop;
    }
}
