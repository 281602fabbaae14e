/*
 * Builds the standard footer for documents: the print date on the left, page text on the right and
 * the globally configured middle text in the center, with a separator line. SetFooterDefault
 * replaces a document's footer, and AddFooterDefault appends an equal footer to a section's child
 * elements.
 */
using Jalbeno.Framework.Document;
using Jalbeno.Core.Properties;
using Jalbeno.Core.Settings;

namespace Jalbeno.Core.Services
{
    public class DocumentBuilder : IDocumentBuilder
    {
        private readonly ISettingsService m_settingsService;

        private readonly GlobalDocumentDefaults m_documentDefaults;

        public DocumentBuilder(ISettingsService settingsService)
        {
            m_settingsService = settingsService;
            // Read once here, so later changes to the global document defaults are not seen by
            // this instance.
            m_documentDefaults = m_settingsService.GetGlobalSettingOrNew<GlobalDocumentDefaults>();
        }

        public void SetFooterDefault(TsDocument doc)
        {
            doc.Footer = new FooterElement(doc);
            // The date is the time the footer is built. The page text receives the literal tokens
            // [Page] and [Pages], not numbers.
            doc.Footer.Left.Add(new TextElement(doc, string.Format(Resources.DocumentBuilder_SetFooterDefault_PrintDate, DateTime.Now)));
            doc.Footer.Right.Add(new TextElement(doc, string.Format(Resources.DocumentBuilder_SetFooterDefault_Page, "[Page]", "[Pages]")));
            doc.Footer.Middle.Add(new TextElement(doc, m_documentDefaults.MiddleFooterText));
            doc.Footer.Seperator = true;
        }

        public void AddFooterDefault(SectionElement section)
        {
            var footer = new FooterElement(section.Doc);
            footer.Left.Add(new TextElement(section.Doc,
                string.Format(Resources.DocumentBuilder_SetFooterDefault_PrintDate, DateTime.Now)));
            footer.Right.Add(new TextElement(section.Doc,
                string.Format(Resources.DocumentBuilder_SetFooterDefault_Page, "[Page]", "[Pages]")));
            footer.Middle.Add(new TextElement(section.Doc, m_documentDefaults.MiddleFooterText));
            footer.Seperator = true;
            section.ChildElements.Add(footer);
        }
    }
}
