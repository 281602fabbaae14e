/*
 * Renders a section element into the target document in one of two ways. Without mail merge
 * options, it adds a new section with the element's page setup and renders each child into it.
 * With options, it renders the children into a cleared copy of the target and merges a template
 * document with the section's converters. It then puts the rendered content into the template's
 * fields and appends the result to the target.
 */
using System;
using System.Data;
using Aspose.Words;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    public class SectionElementRenderer : ISectionElementRenderer
    {
        private readonly Document m_doc;

        public SectionElementRenderer(Document doc)
        {
            m_doc = doc;
        }

        public void Render(IElement element)
        {
            // Any element that is not a SectionElement, including null, throws.
            if (!(element is SectionElement sectionElement))
            {
                throw new ArgumentException("element ist nicht vom Typ SectionElement");
            }

            RenderSection(sectionElement);
        }

        private void RenderMailMergeSection(SectionElement sectionElement)
        {
            // Cloning keeps the target's styles and settings. Clearing all sections and calling
            // EnsureMinimum leaves one section with a body, whose content is then cleared.
            var toMergeDoc = m_doc.Clone();
            toMergeDoc.Sections.Clear();
            toMergeDoc.EnsureMinimum();
            toMergeDoc.Sections[0].ClearContent();
            // The factory targets toMergeDoc, so the child elements render into the
            // merge content document.
            RendererFactory rendererFactory = new RendererFactory(toMergeDoc);
            foreach (IElement childElement in sectionElement.ChildElements)
            {
                rendererFactory.GetRenderer(childElement.Renderer).Render(childElement);
            }
            var tsdoc = sectionElement.Doc;
            var vorlageStream = sectionElement.UseTemplateFromDocument ? tsdoc.GetTemplateStream() : sectionElement.GetTemplateStream();
            // Without a template stream, the merge runs on a new blank document.
            Document mergeDoc = vorlageStream == null ? new Document() : WordTools.CreateNewDocumentFromTemplate(vorlageStream, false);
            var rF = new RendererFactory(mergeDoc);
            rF.PageSetup(tsdoc);
            // The footer is replaced only when the section starts on a new page and the document
            // asks for its default footer in the template.
            if (sectionElement.SeparateWithPageBreak && tsdoc.UseDefaultFooterInTemplate)
            {
                RendererTools.AddFooter(mergeDoc, tsdoc, rF);
            }
            // Converter fields are merged first; the content merge that follows works on whatever
            // fields remain.
            RendererTools.MailMergeConverters(mergeDoc, sectionElement.MailMergeOptions, null);
            RendererTools.MergeContentFieldWithDocument(mergeDoc, toMergeDoc);
            if (sectionElement.MailMergeOptions.RemoveUnusedRegions)
            {
                // https://docs.aspose.com/words/net/cleaning-up-unused-mail-merge-fields-and-unmerged-regions/
                mergeDoc.MailMerge.CleanupOptions = MailMergeCleanupOptions.RemoveUnusedRegions;
                // Merging an empty DataSet with RemoveUnusedRegions removes every region that
                // nothing filled. The cleanup option is then set back to None.
                mergeDoc.MailMerge.ExecuteWithRegions(new DataSet());
                mergeDoc.MailMerge.CleanupOptions = MailMergeCleanupOptions.None;
            }
            // The merged document is appended to the target, with a page break only if
            // SeparateWithPageBreak is set.
            WordTools.AppendDoc(m_doc, mergeDoc, sectionElement.SeparateWithPageBreak);
        }

        private void RenderSection(SectionElement sectionElement)
        {
            if (sectionElement.MailMergeOptions != null)
            {
                RenderMailMergeSection(sectionElement);
                return;
            }
            
            // Bereichssetup übernehmen
            Section section = new Section(m_doc);
            // Margins, orientation and paper kind each fall back to the document's value when the
            // section leaves them null.
            SetSectionPageSetup(section, sectionElement);
            m_doc.Sections.Add(section);
            // A new Section has no body, so one is added before the children render. Renderers
            // that write to the last section, such as the image renderer, then place their output
            // in it.
            Body body = new Body(m_doc);
            section.AppendChild(body);
            RendererFactory rendererFactory = new RendererFactory(m_doc);
            foreach (var childElement in sectionElement.ChildElements)
            {
                rendererFactory.GetRenderer(childElement.Renderer).Render(childElement);
            }
        }

        private void SetSectionPageSetup(Section section, SectionElement sectionElement)
        {
            WordTools.SectionSetup(section,
                sectionElement.PageMargins ?? sectionElement.Doc.PageMargins,
                sectionElement.Landscape ?? sectionElement.Doc.Landscape,
                sectionElement.PaperKind ?? sectionElement.Doc.PaperKind);
        }
    }
}
