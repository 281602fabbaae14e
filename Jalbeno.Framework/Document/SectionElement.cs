using System;
using System.Drawing.Printing;
using System.IO;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A section of the document (a worksheet in Excel) with its own page setup; settings left
    /// null are taken from the document. With mail merge options its contents are merged into
    /// a template (the document's unless the section has its own).
    /// </summary>
    public class SectionElement : ElementBase
    {
        private byte[] m_template;

        public SectionElement(TsDocument doc) : base(doc)
        {
            SeparateWithPageBreak = true;
            UseTemplateFromDocument = true;
        }

        public string SectionName { get; set; }

        public TsPageMargins PageMargins { get; set; }

        public bool? Landscape { get; set; }

        public PaperKind? PaperKind { get; set; }

        public TsDocumentMailMergeOptions MailMergeOptions { get; set; }

        public bool SeparateWithPageBreak { get; set; }

        public bool UseTemplateFromDocument { get; set; }

        public void SetTemplate(Stream templateStream)
        {
            if (templateStream == null)
            {
                m_template = null;
                return;
            }

            using var copy = new MemoryStream();
            templateStream.CopyTo(copy);
            m_template = copy.ToArray();
            UseTemplateFromDocument = false;
        }

        public Stream GetTemplateStream() => m_template == null ? null : new MemoryStream(m_template, false);

        /// <summary>Children stay top-level elements (no ParentElement), rendered into the section.</summary>
        protected override ElementCollection CreateChildElements() => new ElementCollection();

        public override Type Renderer => typeof(ISectionElementRenderer);
    }
}
