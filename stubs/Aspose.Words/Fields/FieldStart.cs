// Stand-in for Aspose.Words.Fields.FieldStart (paid library, not served).
namespace Aspose.Words.Fields
{
    public class FieldStart : FieldChar
    {
        public FieldStart(DocumentBase doc, FieldType fieldType) : base(doc, fieldType) { }
        public override NodeType NodeType => NodeType.FieldStart;
        public override string GetText() => ControlChar.FieldStartChar.ToString();
        public override bool Accept(DocumentVisitor visitor) => visitor.VisitFieldStart(this) != VisitorAction.Stop;
    }
}
