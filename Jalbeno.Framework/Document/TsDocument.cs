using System;
using System.Drawing.Printing;
using System.IO;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A document built in code (texts, tables, sections, headers, footer, page breaks) and
    /// rendered by a renderer factory into a target format, optionally into a template.
    /// Lengths are in millimetres.
    /// </summary>
    public class TsDocument : IElement
    {
        private byte[] m_template;
        private TsFormat m_format;

        public TsDocument()
        {
            Elements = new ElementCollection();
            PageMargins = new TsPageMargins { Top = 15, Bottom = 15, Left = 15, Right = 15 };
            PaperKind = PaperKind.A4;
            PrintLayoutColumns = 1;
        }

        public ElementCollection Elements { get; }

        public TsPageMargins PageMargins { get; set; }

        public bool Landscape { get; set; }

        public PaperKind PaperKind { get; set; }

        /// <summary>Number of text columns per page.</summary>
        public int PrintLayoutColumns { get; set; }

        public bool UseMarginsFromTemplate { get; set; }

        public bool UseLandscapeFromTemplate { get; set; }

        public bool UsePaperKindFromTemplate { get; set; }

        public bool UseTemplateFont { get; set; }

        /// <summary>The default footer is added to sections rendered into a template.</summary>
        public bool UseDefaultFooterInTemplate { get; set; }

        /// <summary>Each line of a text element becomes a paragraph of its own.</summary>
        public bool OneLinePerTextElement { get; set; }

        /// <summary>Formulas of table cells are calculated and their results written.</summary>
        public bool CalculateFormula { get; set; }

        public PrinterSettings PreferredPrinterSettings { get; set; }

        public FooterElement Footer { get; set; }

        public TsDocumentMailMergeOptions MailMergeOptions { get; set; }

        /// <summary>The file extension of the template as given to SetTemplate; null without template.</summary>
        public string TemplateExtension { get; private set; }

        public bool HasTemplateStream => m_template != null;

        /// <summary>Keeps a copy of the template; the stream is read to its end and not closed.</summary>
        public void SetTemplate(Stream templateStream, string extension)
        {
            if (templateStream == null)
            {
                m_template = null;
                TemplateExtension = null;
                return;
            }

            using var copy = new MemoryStream();
            templateStream.CopyTo(copy);
            m_template = copy.ToArray();
            TemplateExtension = extension;
        }

        /// <summary>A new stream over the template, or null without template.</summary>
        public Stream GetTemplateStream() => m_template == null ? null : new MemoryStream(m_template, false);

        /// <summary>A footer with the print date on the left and "page of pages" on the right.</summary>
        public void SetDefaultFooter()
        {
            Footer = new FooterElement(this);
            Footer.Left.Add(new TextElement(this, DateTime.Now.ToString("g")));
            Footer.Right.Add(new TextElement(this, "[Page]/[Pages]"));
        }

        /// <summary>The printable width of a page in millimetres: paper width less the side margins.</summary>
        public double GetPaperWith()
        {
            var (width, height) = GetPaperSizeInMillimeters(PaperKind);
            var margins = PageMargins ?? new TsPageMargins();
            return (Landscape ? height : width) - margins.Left - margins.Right;
        }

        /// <summary>
        /// Renders the document with the renderers of the factory. With a template the factory can
        /// use, the document renderer renders the whole document into the template; otherwise the
        /// page setup, the footer and then the elements are rendered in order.
        /// </summary>
        public void RenderDocument(IRendererFactory rendererFactory)
        {
            if (HasTemplateStream && rendererFactory.SupportTemplates && rendererFactory.IsTemplateExtensionCorrect("template." + TemplateExtension?.TrimStart('.')))
            {
                rendererFactory.GetRenderer(Renderer).Render(this);
                return;
            }

            rendererFactory.PageSetup(this);
            if (Footer != null) rendererFactory.GetRenderer(Footer.Renderer).Render(Footer);
            foreach (var element in Elements)
            {
                rendererFactory.GetRenderer(element.Renderer).Render(element);
            }
        }

        private static (double Width, double Height) GetPaperSizeInMillimeters(PaperKind paperKind)
        {
            switch (paperKind)
            {
                case PaperKind.A3: return (297, 420);
                case PaperKind.A5: return (148, 210);
                case PaperKind.Letter: return (215.9, 279.4);
                case PaperKind.Legal: return (215.9, 355.6);
                default: return (210, 297);
            }
        }

        #region IElement

        TsDocument IElement.Doc => this;

        IElement IElement.ParentElement
        {
            get => null;
            set { }
        }

        public TsFormat Format
        {
            get => m_format ??= new TsFormat();
            set => m_format = value;
        }

        ElementCollection IElement.ChildElements => Elements;

        string IElement.Text => null;

        public Type Renderer => typeof(IDocumentRenderer);

        void IElement.Remove()
        {
        }

        #endregion
    }
}
