// Stand-in for Aspose.Words.DocumentVisitor (paid library, not served): the visitor that Node.Accept walks the tree with.
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    /// <summary>
    /// Visit methods exist here only for these node kinds, while Aspose.Words also has them for
    /// bookmarks, comments, footnotes and other nodes.
    /// </summary>
    public abstract class DocumentVisitor
    {
        public virtual VisitorAction VisitDocumentStart(Document doc) => VisitorAction.Continue;
        public virtual VisitorAction VisitDocumentEnd(Document doc) => VisitorAction.Continue;
        public virtual VisitorAction VisitSectionStart(Section section) => VisitorAction.Continue;
        public virtual VisitorAction VisitSectionEnd(Section section) => VisitorAction.Continue;
        public virtual VisitorAction VisitBodyStart(Body body) => VisitorAction.Continue;
        public virtual VisitorAction VisitBodyEnd(Body body) => VisitorAction.Continue;
        public virtual VisitorAction VisitHeaderFooterStart(HeaderFooter headerFooter) => VisitorAction.Continue;
        public virtual VisitorAction VisitHeaderFooterEnd(HeaderFooter headerFooter) => VisitorAction.Continue;
        public virtual VisitorAction VisitParagraphStart(Paragraph paragraph) => VisitorAction.Continue;
        public virtual VisitorAction VisitParagraphEnd(Paragraph paragraph) => VisitorAction.Continue;
        public virtual VisitorAction VisitTableStart(Table table) => VisitorAction.Continue;
        public virtual VisitorAction VisitTableEnd(Table table) => VisitorAction.Continue;
        public virtual VisitorAction VisitRowStart(Row row) => VisitorAction.Continue;
        public virtual VisitorAction VisitRowEnd(Row row) => VisitorAction.Continue;
        public virtual VisitorAction VisitCellStart(Cell cell) => VisitorAction.Continue;
        public virtual VisitorAction VisitCellEnd(Cell cell) => VisitorAction.Continue;
        public virtual VisitorAction VisitRun(Run run) => VisitorAction.Continue;
        public virtual VisitorAction VisitFieldStart(FieldStart fieldStart) => VisitorAction.Continue;
        public virtual VisitorAction VisitFieldSeparator(FieldSeparator fieldSeparator) => VisitorAction.Continue;
        public virtual VisitorAction VisitFieldEnd(FieldEnd fieldEnd) => VisitorAction.Continue;
        public virtual VisitorAction VisitShapeStart(Shape shape) => VisitorAction.Continue;
        public virtual VisitorAction VisitShapeEnd(Shape shape) => VisitorAction.Continue;
    }
}
