/*
 * Holds static helpers shared by the template-based renderers. They create a document from a
 * template together with its renderer factory, replace the first section's footer, and run the
 * converter-driven mail merge. They also fill merge fields from the content of another document.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    public static class RendererTools
    {
        public static void MergeContentFieldWithDocument(Document targetDocument, Document sourceDocument)
        {
            // The callback is set only for this merge and cleared afterwards. The single-record
            // source makes the merge run exactly once.
            targetDocument.MailMerge.FieldMergingCallback = new MergeContentFieldWithDocumentMailMergeHandler(sourceDocument);
            targetDocument.MailMerge.Execute(new EventOnlyMailMergeDataSource());
            targetDocument.MailMerge.FieldMergingCallback = null;
        }

        /// <summary>
        /// Fills the document from the options' field converter: first each region that a child
        /// converter fills (when MailMergeChildConverter is set), then the fields outside regions.
        /// </summary>
        public static void MailMergeConverters(Document document, TsDocumentMailMergeOptions options, IFieldMergingCallback fieldMergingCallback)
        {
            // Without options or a field converter, nothing is merged.
            if (options?.FieldConverter == null)
            {
                return;
            }
            if (options.MailMergeChildConverter)
            {
                // Each child converter fills the region named by its key. The lambda creates a new
                // converter and data source only when it is invoked.
                foreach (KeyValuePair<string, System.Func<IConverter>> child in options.FieldConverter.GetChildConverter())
                {
                    WordTools.MailMergeWithRegions(document, child.Key, () => new FieldConverterDataSource(child.Value(), child.Key), fieldMergingCallback);
                }
            }
            // Resets the converter before the merge of fields outside regions, whose data source
            // has an empty region name.
            options.FieldConverter.Reset();
            WordTools.ExecuteMailMerge(document, new FieldConverterDataSource(options.FieldConverter, string.Empty), fieldMergingCallback);
        }

        public static Document GetNewDocumentFromTemplate(TsDocument doc, out IRendererFactory rendererFactory)
        {
            // The factory is created before page setup, so its removal of an empty first paragraph
            // happens first.
            Document document = WordTools.CreateNewDocumentFromTemplate(doc.GetTemplateStream(), false);
            rendererFactory = new RendererFactory(document);
            rendererFactory.PageSetup(doc);
            return document;
        }

        public static void AddFooter(Document targetDoc, TsDocument document, IRendererFactory rendererFactory)
        {
            // Removes the first section's existing primary footer so the rendered footer does not
            // add to it.
            if (targetDoc.Sections[0].HeadersFooters[HeaderFooterType.FooterPrimary] != null)
            {
                targetDoc.Sections[0].HeadersFooters[HeaderFooterType.FooterPrimary].Remove();
            }
            // The renderer is chosen by the footer element's own Renderer type.
            rendererFactory.GetRenderer(document.Footer.Renderer).Render(document.Footer);
        }
    }
}
