/*
 * Supplies the concrete Word exporters. Each subclass of TsDocumentToAsposeWordsExporter fixes
 * only a SaveFormat, a file extension and a description, and the base class does all building and
 * saving. TsDocumentToWordPngExporter instead implements ITsDocumentExporter itself. Its
 * string-template overloads open the template through WordTools.GetStream or pass a null stream.
 * Its stream overloads build the document and save it as a PNG image at 300 dpi. Its document
 * build has no formula pass and no UpdatePageLayout call, unlike the base exporter.
 */
using Aspose.Words;
using System;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Saving;
using Jalbeno.Framework.Aspose.Properties;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentExporter
{
    using Document = global::Aspose.Words.Document;

    public class TsDocumentToAsposeWordsPdfExporter : TsDocumentToAsposeWordsExporter
    {
        protected override SaveFormat ExportFormat => SaveFormat.Pdf;

        public override string FileExtension => "pdf";

        public override string Description => Resources.TsDocumentToAsposeWordsPdfExporter_Description;
    }

    public class TsDocumentToAsposeWordsXpsExporter : TsDocumentToAsposeWordsExporter
    {
        protected override SaveFormat ExportFormat => SaveFormat.Xps;

        public override string FileExtension => "xps";

        public override string Description => Resources.TsDocumentToAsposeWordsXpsExporter_Description;
    }

    public class TsDocumentToDocExporter : TsDocumentToAsposeWordsExporter
    {
        protected override SaveFormat ExportFormat => SaveFormat.Doc;

        public override string FileExtension => "doc";

        public override string Description => Resources.TsDocumentToDocExporter_Description;
    }

    public class TsDocumentToDocmExporter : TsDocumentToAsposeWordsExporter
    {
        public override string FileExtension => "docm";

        public override String Description => Resources.TsDocumentToDocmExporter_Description;

        protected override SaveFormat ExportFormat => SaveFormat.Docm;
    }

    public class TsDocumentToDocxExporter : TsDocumentToAsposeWordsExporter
    {
        public override string FileExtension => "docx";

        public override String Description => Resources.TsDocumentToDocxExporter_Description;

        protected override SaveFormat ExportFormat => SaveFormat.Docx;
    }

    public class TsDocumentToDotExporter : TsDocumentToAsposeWordsExporter
    {
        protected override SaveFormat ExportFormat => SaveFormat.Dot;

        public override string FileExtension => "dot";

        public override string Description => Resources.TsDocumentToDotExporter_Description;
    }

    public class TsDocumentToDotmExporter : TsDocumentToAsposeWordsExporter
    {
        public override string FileExtension => "dotm";

        public override String Description => Resources.TsDocumentToDotmExporter_Description;

        protected override SaveFormat ExportFormat => SaveFormat.Dotm;
    }

    public class TsDocumentToDotxExporter : TsDocumentToAsposeWordsExporter
    {
        public override string FileExtension => "dotx";

        public override String Description => Resources.TsDocumentToDotxExporter_Description;

        protected override SaveFormat ExportFormat => SaveFormat.Dotx;
    }

    public class TsDocumentToHtmlExporter : TsDocumentToAsposeWordsExporter
    {
        public override string FileExtension => "html";

        /// <summary>
        /// The only description here given as a literal rather than taken from Resources.
        /// </summary>
        public override String Description => "HTML";

        protected override SaveFormat ExportFormat => SaveFormat.Html;
    }

    public class TsDocumentToOpenDocumentTextExporter : TsDocumentToAsposeWordsExporter
    {
        protected override SaveFormat ExportFormat => SaveFormat.Odt;

        public override string FileExtension => "odt";

        public override string Description => Resources.TsDocumentToOpenDocumentTextExporter_Description;
    }

    public class TsDocumentToRtfExporter : TsDocumentToAsposeWordsExporter
    {
        protected override SaveFormat ExportFormat => SaveFormat.Rtf;

        public override string FileExtension => "rtf";

        public override string Description => Resources.TsDocumentToRtfExporter_Description;
    }

    /// <summary>
    /// Not derived from the base exporter, so it has its own document build and saves through
    /// ImageSaveOptions instead of a plain SaveFormat.
    /// </summary>
    public class TsDocumentToWordPngExporter : ITsDocumentExporter
    {
        /// <inheritdoc/>
        public void Save(TsDocument document, string filename, string templateFileName = null)
        {
            // An empty or null template name means no template, so a blank Document is built.
            if (String.IsNullOrEmpty(templateFileName))
            {
                // The cast selects the Stream-template overload; a bare null would match both the
                // string and Stream overloads and not compile.
                Save(document, filename, (System.IO.Stream)null);
                return;
            }

            using System.IO.Stream templateStream = WordTools.GetStream(templateFileName);
            // The template stream stays open until this method returns, after Save has built the
            // document from it.
            Save(document, filename, templateStream);
        }

        /// <inheritdoc/>
        public void Save(TsDocument document, System.IO.Stream stream, string templateFileName = null)
        {
            if (String.IsNullOrEmpty(templateFileName))
            {
                Save(document, stream, (System.IO.Stream)null);
                return;
            }

            using System.IO.Stream templateStream = WordTools.GetStream(templateFileName);
            Save(document, stream, templateStream);
        }

        public string FileExtension => "png";

        public string Description => Resources.TsDocumentToWordPngExporter_Description;

        public void Save(TsDocument document, string filename, System.IO.Stream templateFileName)
        {
            Document word = GetWordDocument(templateFileName, document);

            // PageSet(0) limits output to the page at index 0, so a multi-page document yields one
            // PNG of its first page. At 300 dpi an A4 page comes out at about 2480 by 3508 pixels.
            ImageSaveOptions sao = new(SaveFormat.Png)
            {
                Resolution = 300f,
                PageSet = new PageSet(0)
            };

            word.Save(filename, sao);
        }

        public void Save(TsDocument document, System.IO.Stream stream, System.IO.Stream templateFileName)
        {
            Document word = GetWordDocument(templateFileName, document);

            // Same image options as the file overload, but the PNG is written into the caller's
            // stream.
            ImageSaveOptions sao = new(SaveFormat.Png)
            {
                Resolution = 300f,
                PageSet = new PageSet(0)
            };

            word.Save(stream, sao);
        }

        private Document GetWordDocument(System.IO.Stream templateFileName, TsDocument document)
        {
            Document doc;

            if (templateFileName == null)
            {
                doc = new Document();
            }
            else
            {
                // The stream is only read while this constructor runs; the string overloads
                // dispose it after Save returns.
                doc = new Document(templateFileName);
            }

            // Exact-type test, as in the base exporter: instances of SectionElement subclasses do
            // not trigger the clearing.
            if (document.Elements.Any(n => n.GetType() == typeof(SectionElement)))
            {
                //clear document sections (if document has one or more SectionElements like Excel sheets)
                doc.Sections.Clear();
            }

            //render doc
            document.RenderDocument(new Jalbeno.Framework.Aspose.Word.TsDocumentRenderer.RendererFactory(doc));
            doc.BuiltInDocumentProperties.CreatedTime = DateTime.Now;

            return doc;
        }
    }
}
