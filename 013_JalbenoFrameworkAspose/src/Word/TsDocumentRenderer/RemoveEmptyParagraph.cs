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
            // A paragraph is removed when it has no child nodes or only whitespace text. The
            // visitor continues after each removal.
            if (!paragraph.HasChildNodes || string.IsNullOrEmpty(paragraph.GetText().Trim()))
            {
                paragraph.Remove();
            }

            return VisitorAction.Continue;
        }
    }
}
