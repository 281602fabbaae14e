using System;
using System.Collections.Generic;
using Aspose.Words;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Für Break vom Typ PageBreak werden hier die Seitenumbrüche und etwaige Header beim Öffnen mit neuem PaperKind/Landscape implementiert.
    /// </summary>
    internal class PageBreakElementRenderer : IPageBrakeElementRenderer, IAsposeWordRenderer
    {
        private IList<Node> m_nodes;
        private Document m_doc;

        public PageBreakElementRenderer(Document doc)
        {
            m_nodes = new List<Node>();
            m_doc = doc;
        }

        public void Render(IElement element)
        {
            m_nodes = new List<Node>();
            if (!(element is PageBreakElement))
            {
                throw new ArgumentException("element ist nicht vom Typ TextElement");
            }

            var bReakElement = element as PageBreakElement;
            DocumentBuilder db = new DocumentBuilder(m_doc);
            db.MoveToDocumentEnd();
            // This shrinks the font of the inserted break to 1 pt, so the break paragraph takes
            // almost no vertical space. It changes only what is inserted here, not the style.
            db.Font.Size = 1;

            // OnlySectionBreak inserts a column break, not a section or page break.
            if (((PageBreakElement)element).OnlySectionBreak)
            {
                db.InsertBreak(BreakType.ColumnBreak);
                return;
            }
            // A section header needs a new section so the header can differ. Without one, a plain
            // page break keeps the current section.
            if (bReakElement.SectionHeader != null)
            {
                db.InsertBreak(BreakType.SectionBreakNewPage);
                HeaderElementRenderer headerRenderer = new HeaderElementRenderer(db.Document);
                headerRenderer.Render(bReakElement.SectionHeader);
            }
            else
            {
                db.InsertBreak(BreakType.PageBreak);
            }
        }

        public IList<Node> GetNodes()
        {
            return m_nodes;
        }
    }
}
