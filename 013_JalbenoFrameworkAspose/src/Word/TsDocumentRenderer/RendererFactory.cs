/*
 * Hands out element renderers for one Aspose document. Each kind is created on first request and
 * the same instance is returned afterwards, so all renderers from one factory write to the same
 * document. The factory also applies a TsDocument's page setup and removes empty paragraphs with a
 * document visitor. It provides the TsFormat-to-Aspose-font conversion that the header and footer
 * renderers use.
 */
using System;
using System.Drawing.Printing;
using Aspose.Words;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    public class RendererFactory : IRendererFactory
    {
        private readonly Document m_doc;

        public RendererFactory(Document doc)
        {
            // A first paragraph with no child nodes, as in a new Document, is removed so rendered
            // content starts at the top. A missing section or body leaves everything as it is.
            if (doc.FirstSection?.Body?.FirstParagraph is { HasChildNodes: false })
            {
                doc.FirstSection.Body.FirstParagraph.Remove();
            }

            m_doc = doc;
        }

        public RendererFactory() : this(new Document())
        {
        }

        /// <summary>
        /// Caches one renderer per requested interface; GetRenderer fills these on demand.
        /// </summary>
        private TableElementRenderer m_tableRenderer;
        private TextElementRenderer m_textRenderer;
        private HeaderElementRenderer m_headerRenderer;
        private FooterElementRenderer m_footerRenderer;
        private PageBreakElementRenderer m_pageBreakeElementRenderer;
        private IDocumentRenderer m_documentRenderer;
        private SectionElementRenderer m_sectionRenderer;
        private ImageElementRenderer m_imageElementRenderer;

        /// <summary>
        /// Compares the exact interface type, so asking twice for ITableElementRenderer returns the
        /// same TableElementRenderer. Any other type, including a concrete renderer class, throws
        /// NotImplementedException.
        /// </summary>
        public IElementRenderer GetRenderer(Type rendererType)
        {
            if (rendererType == typeof(ITableElementRenderer))
            {
                return m_tableRenderer ?? (m_tableRenderer = new TableElementRenderer(m_doc));
            }

            if (rendererType == typeof(ITextElementRenderer))
            {
                return m_textRenderer ?? (m_textRenderer = new TextElementRenderer(m_doc));
            }

            if (rendererType == typeof(IFooterElementRenderer))
            {
                return m_footerRenderer ?? (m_footerRenderer = new FooterElementRenderer(m_doc));
            }

            if (rendererType == typeof(IPageBrakeElementRenderer))
            {
                return m_pageBreakeElementRenderer ?? (m_pageBreakeElementRenderer = new PageBreakElementRenderer(m_doc));
            }

            if (rendererType == typeof(IHeaderElementRenderer))
            {
                return m_headerRenderer ?? (m_headerRenderer = new HeaderElementRenderer(m_doc));
            }

            if (rendererType == typeof(IDocumentRenderer))
            {
                // Document-level rendering is done by TemplateDocumentRenderer.
                return m_documentRenderer ?? (m_documentRenderer = new TemplateDocumentRenderer(m_doc));
            }

            if (rendererType == typeof(ISectionElementRenderer))
            {
                return m_sectionRenderer ?? (m_sectionRenderer = new SectionElementRenderer(m_doc));
            }

            if (rendererType == typeof(IImageElementRenderer))
            {
                return m_imageElementRenderer ?? (m_imageElementRenderer = new ImageElementRenderer(m_doc));
            }
            throw new NotImplementedException("Für diesen Typ ist kein Renderer verfügbar.");
        }

        public bool SupportTemplates => true;

        public bool IsTemplateExtensionCorrect(string templateFileName)
        {
            return ts_FileTools.IsFileWordDocument(templateFileName);
        }

        public void RemoveEmptyParagraphs()
        {
            var rep = new RemoveEmptyParagraph();
            // The visitor removes paragraphs while it walks the whole document.
            m_doc.Accept(rep);
        }

        public bool SupportsRemoveEmptyParagraphs => true;

        public void PageSetup([NotNull] TsDocument doc)
        {
            // Each setting marked as coming from the template is passed as null. The print layout
            // columns are always passed.
            WordTools.PageSetup(m_doc,
                doc.UseMarginsFromTemplate ? null : doc.PageMargins,
                doc.UseLandscapeFromTemplate ? null : (bool?)doc.Landscape,
                doc.UsePaperKindFromTemplate ? null : (PaperKind?)doc.PaperKind,
                doc.PrintLayoutColumns);
        }


        /// <summary>
        /// Konvertiert ein TsFormat in einen Aspose.Words.Font
        /// Achtung: es wird kein deepcopy sondern die einfache Zuweisung vorgenommen
        /// </summary>
        public static void FontToAsposeWordFont(global::Aspose.Words.Font asposeFont, TsFormat font, TsDocument doc)
        {
            // This overload always applies the back colour and the template-font setting of the
            // given document.
            FontToAsposeWordFont(asposeFont, font, doc, true);
        }

        /// <summary>
        /// Konvertiert ein TsFormat in einen Aspose.Words.Font
        /// Achtung: es wird kein deepcopy sondern die einfache Zuweisung vorgenommen
        /// </summary>
        public static void FontToAsposeWordFont([NotNull] global::Aspose.Words.Font asposeFont, [NotNull] TsFormat font, [CanBeNull] TsDocument doc, bool withBackColor)
        {
            // With no document, template-font use is false. When withBackColor is false, null is
            // passed for the back colour while the fore colour is still set.
            var useTemplateFont = doc?.UseTemplateFont ?? false;
            WordTools.SetWordFontFont(asposeFont, font.Font, font.Capitalized, useTemplateFont);
            WordTools.SetWordFontColors(asposeFont, withBackColor ? (System.Drawing.Color?)font.BackColor : null, font.ForeColor);
        }
    }
}
