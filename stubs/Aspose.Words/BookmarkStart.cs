// Stand-in for Aspose.Words.BookmarkStart (paid library, not served): where a named bookmark begins; it has no text.
namespace Aspose.Words
{
    public class BookmarkStart : Node
    {
        public BookmarkStart(DocumentBase doc, string name) : base(doc) { Name = name; }
        public string Name { get; set; }
        public override NodeType NodeType => NodeType.BookmarkStart;
        public override bool Accept(DocumentVisitor visitor) => true;
    }
}
