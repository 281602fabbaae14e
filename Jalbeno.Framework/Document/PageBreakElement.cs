using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A page break; with OnlySectionBreak a column break. A section header starts a new section
    /// that carries that header.
    /// </summary>
    public class PageBreakElement : ElementBase
    {
        public PageBreakElement(TsDocument doc) : this(doc, false, null)
        {
        }

        public PageBreakElement(TsDocument doc, bool onlySectionBreak, HeaderElement sectionHeader) : base(doc)
        {
            OnlySectionBreak = onlySectionBreak;
            SectionHeader = sectionHeader;
        }

        public bool OnlySectionBreak { get; }

        public HeaderElement SectionHeader { get; }

        public override Type Renderer => typeof(IPageBrakeElementRenderer);
    }
}
