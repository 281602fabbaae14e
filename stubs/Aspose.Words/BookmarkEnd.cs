// Stand-in for Aspose.Words.BookmarkEnd (paid library, not served): where a named bookmark ends; it has no text.
namespace Aspose.Words
{
    public class BookmarkEnd : Node
    {
        public BookmarkEnd(DocumentBase doc, string name) : base(doc) { Name = name; }
        public string Name { get; set; }
        public override NodeType NodeType => NodeType.BookmarkEnd;
        public override bool Accept(DocumentVisitor visitor) => true;
    }
}
