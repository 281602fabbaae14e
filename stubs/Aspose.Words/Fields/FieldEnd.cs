// Stand-in for Aspose.Words.Fields.FieldEnd (paid library, not served).
namespace Aspose.Words.Fields
{
    public class FieldEnd : FieldChar
    {
        public FieldEnd(DocumentBase doc, FieldType fieldType) : base(doc, fieldType) { }
        public override NodeType NodeType => NodeType.FieldEnd;
        public override string GetText() => ControlChar.FieldEndChar.ToString();
        public override bool Accept(DocumentVisitor visitor) => visitor.VisitFieldEnd(this) != VisitorAction.Stop;
    }
}
