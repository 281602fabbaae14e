using Aspose.Words;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{

    /// <summary>
    /// Inspiriert von https://docs.aspose.com/words/net/javadoc/com.aspose.words.documentvisitor/
    /// </summary>
    public class RemoveEmptyParagraph : DocumentVisitor
    {
        public override VisitorAction VisitParagraphEnd(Paragraph paragraph)
        {
            // A paragraph is removed when it has no child nodes or only whitespace text without shapes
            // or page breaks. The end mark is left out of the page break test, as a body's last
            // paragraph ends in a section break, the same character. The visitor continues after
            // each removal.
            string text = paragraph.GetText();
            if (!paragraph.HasChildNodes || (string.IsNullOrEmpty(text.Trim())
                && paragraph.GetChildNodes(NodeType.Shape, true).Count == 0
                && !text.Remove(text.Length - 1).Contains(ControlChar.PageBreak)))
            {
                paragraph.Remove();
            }

            return VisitorAction.Continue;
        }
    }
}
