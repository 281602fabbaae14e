// Stand-in for Aspose.Words.Fields.FieldSeparator (paid library, not served).
namespace Aspose.Words.Fields
{
    public class FieldSeparator : FieldChar
    {
        public FieldSeparator(DocumentBase doc, FieldType fieldType) : base(doc, fieldType) { }
        public override NodeType NodeType => NodeType.FieldSeparator;
        public override string GetText() => ControlChar.FieldSeparatorChar.ToString();
        public override bool Accept(DocumentVisitor visitor) => visitor.VisitFieldSeparator(this) != VisitorAction.Stop;
    }
}
