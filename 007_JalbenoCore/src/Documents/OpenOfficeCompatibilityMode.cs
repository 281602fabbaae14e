/*
 * Describes the OpenDocument mode, where Word-type output becomes .odt and Excel-type output .ods,
 * and templates use those same extensions. Validation compares an extension case-insensitively
 * against these defaults plus .pdf and .html for the matching format. The exporter getters send
 * any extension the Word or Excel checks recognise to the OpenDocument writers. PDF and XPS go to
 * the Aspose writers.
 */
using System;
using Jalbeno.Framework.Aspose.Excel.TsDocumentExporter;
using Jalbeno.Framework.Aspose.Word.TsDocumentExporter;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    [UsedImplicitly]
    public class OpenOfficeCompatibilityMode : DocumentCompatibilityModeBase
    {
        public override string DisplayName
        {
            get { return Properties.Resources.OpenOfficeCompatibilityMode_DisplayName; }
        }

        public override string Id
        {
            get { return "OpenOfficeCompatibilityMode"; }
        }

        protected override string DefaultWordDocumentExtension
        {
            get { return (".odt"); }
        }

        protected override string DefaultExcelDocumentExtension
        {
            get { return (".ods"); }
        }

        protected override string DefaultWordTemplateExtension
        {
            // Templates share the document extensions, so an .odt file serves both as template and
            // as output.
            get { return (".odt"); }
        }

        protected override string DefaultExcelTemplateExtension
        {
            get { return (".ods"); }
        }

        /// <summary>
        /// Word is checked before Excel; an extension neither recognises returns null.
        /// </summary>
        public override string GetDocumentExtensionForTemplateExtension(string templateExtension)
        {
            if (ts_FileTools.IsExtensionSupportedByWord(templateExtension)) {
                return (".odt");
            }
            if (ts_FileTools.IsExtensionSupportedByExcel(templateExtension)) {
                return (".ods");
            }
            return (null);
        }

        /// <summary>
        /// String.Equals with OrdinalIgnoreCase returns false for a null extension, so no separate
        /// null check is needed. Html accepts only ".html", not ".htm", and formats outside the
        /// four cases return false.
        /// </summary>
        public override bool IsValidDocumentExtension(ts_FileTools.FileFormat format, string extension)
        {
            switch (format) {
                case ts_FileTools.FileFormat.Excel:
                    return (String.Equals(DefaultExcelDocumentExtension, extension, StringComparison.OrdinalIgnoreCase));
                case ts_FileTools.FileFormat.Word:
                    return (String.Equals(DefaultWordDocumentExtension, extension, StringComparison.OrdinalIgnoreCase));
                case ts_FileTools.FileFormat.Pdf:
                    return (String.Equals(".pdf", extension, StringComparison.OrdinalIgnoreCase));
                case ts_FileTools.FileFormat.Html:
                    return (String.Equals(".html", extension, StringComparison.OrdinalIgnoreCase));
            }
            return (false);
        }

        /// <summary>
        /// Mirrors the document check; because the default template and document extensions
        /// coincide, both methods give the same answer for every input.
        /// </summary>
        public override bool IsValidTemplateExtension(ts_FileTools.FileFormat format, string extension)
        {
            switch (format) {
                case ts_FileTools.FileFormat.Excel:
                    return (String.Equals(DefaultExcelTemplateExtension, extension, StringComparison.OrdinalIgnoreCase));
                case ts_FileTools.FileFormat.Word:
                    return (String.Equals(DefaultWordTemplateExtension, extension, StringComparison.OrdinalIgnoreCase));
                case ts_FileTools.FileFormat.Pdf:
                    return (String.Equals(".pdf", extension, StringComparison.OrdinalIgnoreCase));
                case ts_FileTools.FileFormat.Html:
                    return (String.Equals(".html", extension, StringComparison.OrdinalIgnoreCase));
            }
            return (false);
        }

        protected override ITsDocumentExporter[] GetSupportedExcelExporter()
        {
            // The spreadsheet list begins with the spreadsheet exporter, matching what
            // GetExcelExporter hands out for the same extensions.
            return (new ITsDocumentExporter[] { 
                      new TsDocumentToOpenDocumentSpreadsheetExporter(), 
                      new TsDocumentToAsposeCellsPdfExporter(), 
                      new TsDocumentToAsposeCellsXpsExporter()
                    });
        }

        /// <summary>
        /// Word writers offered: OpenDocument text, PDF and XPS, matching the types GetWordExporter
        /// returns.
        /// </summary>
        protected override ITsDocumentExporter[] GetSupportedWordExporter()
        {
            return (new ITsDocumentExporter[] { 
                      new TsDocumentToOpenDocumentTextExporter(), 
                      new TsDocumentToAsposeWordsPdfExporter(), 
                      new TsDocumentToAsposeWordsXpsExporter(), 
                    });
        }

        /// <summary>
        /// The recognised-extension test runs first, so any extension it accepts, such as ".docx",
        /// is written as OpenDocument text. It takes precedence over the PDF and XPS checks, which
        /// compare case-sensitively; anything else yields null.
        /// </summary>
        protected override ITsDocumentExporter GetWordExporter(string targetExtension, string templateExtension)
        {
            if (ts_FileTools.IsExtensionSupportedByWord(targetExtension)) {
                return (new TsDocumentToOpenDocumentTextExporter());
            }
            if (targetExtension == ".pdf") {
                return (new TsDocumentToAsposeWordsPdfExporter());
            }
            if (targetExtension == ".xps") {
                return (new TsDocumentToAsposeWordsXpsExporter());
            }
            return (null);
        }

        /// <summary>
        /// Spreadsheet counterpart: recognised Excel extensions become OpenDocument spreadsheets,
        /// then exact ".pdf" and ".xps" matches pick the Aspose Cells writers, and any other
        /// extension returns null.
        /// </summary>
        protected override ITsDocumentExporter GetExcelExporter(string targetExtension, string templateExtension)
        {
            if (ts_FileTools.IsExtensionSupportedByExcel(targetExtension)) {
                return (new TsDocumentToOpenDocumentSpreadsheetExporter());
            }
            if (targetExtension == ".pdf") {
                return (new TsDocumentToAsposeCellsPdfExporter());
            }
            if (targetExtension == ".xps") {
                return (new TsDocumentToAsposeCellsXpsExporter());
            }
            return (null);
        }
    }
}
