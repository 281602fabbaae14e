/*
 * Builds an Aspose.Words document from a TsDocument and saves it in the SaveFormat each subclass
 * supplies through ExportFormat. Every Save overload ends in the stream-based GetWordDocument. A
 * template given by file name is opened only when the name is non-empty and
 * ts_FileTools.IsFileWordDocument accepts it; otherwise a blank document is used. The static
 * constructor runs AsposeTools.LoadLicense once, before the class is first used.
 */
using System;
using System.IO;
using Aspose.Words;
using Aspose.Words.Saving;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentExporter
{
    using Document = global::Aspose.Words.Document;

    public abstract class TsDocumentToAsposeWordsExporter : ITsDocumentExporter
    {
        static TsDocumentToAsposeWordsExporter()
        {
            AsposeTools.LoadLicense();
        }

        /// <inheritdoc />
        public void Save([NotNull] TsDocument document, string saveInFilename, string templateFileName)
        {
            Document doc = GetWordDocument(document, templateFileName);
            doc.Save(saveInFilename, ExportFormat);
        }

        /// <inheritdoc />
        public void Save([NotNull] TsDocument document, Stream saveInStream, string templateFileName)
        {
            Document doc = GetWordDocument(document, templateFileName);
            doc.Save(saveInStream, ExportFormat);
        }

        /// <summary>
        /// Get the Aspose word document given a template word file and the original document object
        /// </summary>
        private Document GetWordDocument([NotNull] TsDocument document, string templateFileName)
        {
            Document doc;
            if (!string.IsNullOrEmpty(templateFileName) && ts_FileTools.IsFileWordDocument(templateFileName))
            {
                using Stream stream = WordTools.GetStream(templateFileName);
                // The stream is disposed when this block ends, after the Document constructor in
                // this call has loaded it.
                doc = GetWordDocument(document, stream);
            }
            else
            {
                return GetWordDocument(document);
            }

            return doc;
        }

        /// <inheritdoc />
        public void Save([NotNull] TsDocument document, string saveInFilename, Stream templateStream)
        {
            Document doc = GetWordDocument(document, templateStream);
            doc.Save(saveInFilename, ExportFormat);
        }

        /// <inheritdoc />
        public void Save([NotNull] TsDocument document, Stream saveInStream, Stream templateStream)
        {
            Document doc = GetWordDocument(document, templateStream);
            doc.Save(saveInStream, ExportFormat);
        }

        /// <inheritdoc />
        public void Save([NotNull] TsDocument document, string saveInFilename)
        {
            Document doc = GetWordDocument(document);
            doc.Save(saveInFilename, ExportFormat);
        }

        /// <inheritdoc />
        public void Save([NotNull] TsDocument document, Stream saveInStream)
        {
            Document doc = GetWordDocument(document);
            doc.Save(saveInStream, ExportFormat);
        }

        [NotNull]
        private Document GetWordDocument([NotNull] TsDocument document, Stream templateStream = null)
        {
            Document doc;

            if (templateStream == null)
            {
                doc = new Document();
            }
            else
            {
                doc = new Document(templateStream);
            }

            // The test is on exact type, so instances of SectionElement subclasses do not trigger
            // the clearing of template sections.
            if (document.Elements.Any(n => n.GetType() == typeof(SectionElement)))
            {
                //clear document sections (if document has one or more SectionElements like Excel sheets)
                doc.Sections.Clear();
            }

            //calculate formulas as asked
            if (document.CalculateFormula)
            {
                // Renders the document once through the Excel renderer factory over a new Workbook
                // held only in this local, with CalculateFormulaAndWriteResultInCell set, before
                // the Word pass below.
                Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer.RendererFactory xlsRen = new Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer.RendererFactory(new global::Aspose.Cells.Workbook())
                {
                    CalculateFormulaAndWriteResultInCell = true
                };
                document.RenderDocument(xlsRen);
            }
            //render doc
            document.RenderDocument(new Jalbeno.Framework.Aspose.Word.TsDocumentRenderer.RendererFactory(doc));
            // Creation time is stamped after rendering, so it replaces any value a template
            // carried; UpdatePageLayout then recomputes page layout on the finished content.
            doc.BuiltInDocumentProperties.CreatedTime = DateTime.Now;
            doc.UpdatePageLayout();

            return doc;
        }

        #region Implementation of IExportDocument

        [NotNull]
        public abstract string FileExtension { get; }

        [NotNull, LocalizationRequired]
        public abstract string Description { get; }

        /// <summary>
        /// Passed to every Document.Save call above; each concrete exporter returns one fixed
        /// SaveFormat.
        /// </summary>
        protected abstract SaveFormat ExportFormat { get; }
        #endregion
    }


}
