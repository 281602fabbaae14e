/*
 * Describes the legacy binary Office mode, where Word output is .doc with .dot templates and Excel
 * output is .xls with .xlt templates. The validation methods tell whether a document or template
 * extension fits a file format. The exporter getters pick an Aspose-based writer for a target
 * extension, folding newer Office and OpenDocument extensions into the binary .doc/.dot and
 * .xls/.xlt writers. PDF and XPS output is offered for both Word and Excel sources.
 */
#region using

using System;
using Jalbeno.Framework.Aspose.Excel.TsDocumentExporter;
using Jalbeno.Framework.Aspose.Word.TsDocumentExporter;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

#endregion

#nullable disable

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// The annotation marks the class as used even though nothing refers to it by name.
    /// </summary>
    [UsedImplicitly]
    public class Office97To2003CompatibilityMode : DocumentCompatibilityModeBase
    {
        #region constants

        /// <summary>
        /// Public constant so callers can match against Id without creating an instance.
        /// </summary>
        public const string IdValue = "Office97To2003CompatibilityMode";

        #endregion

        #region overrides

        #region properties

        #region public

        public override string DisplayName
        {
            get { return Properties.Resources.Office97To2003CompatibilityMode_DisplayName; }
        }

        public override string Id
        {
            get { return IdValue; }
        }

        #endregion

        #region protected

        protected override string DefaultWordDocumentExtension
        {
            get { return (".doc"); }
        }

        protected override string DefaultExcelDocumentExtension
        {
            get { return (".xls"); }
        }

        protected override string DefaultWordTemplateExtension
        {
            get { return (".dot"); }
        }

        protected override string DefaultExcelTemplateExtension
        {
            get { return (".xlt"); }
        }

        #endregion

        #endregion

        #region methods

        #region public

        /// <summary>
        /// Word is tested before Excel, so an extension both recognise maps to .doc; an extension
        /// neither recognises returns null.
        /// </summary>
        public override string GetDocumentExtensionForTemplateExtension(string templateExtension)
        {
            if (ts_FileTools.IsExtensionSupportedByWord(templateExtension)) {
                return (".doc");
            }
            if (ts_FileTools.IsExtensionSupportedByExcel(templateExtension)) {
                return (".xls");
            }
            return (null);
        }

        /// <summary>
        /// Null or empty input is rejected first, since ToLowerInvariant would throw on null.
        /// Matching ignores case, so ".PDF" counts as ".pdf". PDF fits Word, Excel and plain PDF
        /// sources, XPS only Word and Excel, and both .html and .htm only Html.
        /// </summary>
        public override bool IsValidDocumentExtension(ts_FileTools.FileFormat format, string extension)
        {
            if (string.IsNullOrEmpty(extension)) {
                return (false);
            }
            switch (extension.ToLowerInvariant()) {
                case (".doc"):
                    return (format == ts_FileTools.FileFormat.Word);
                case (".xls"):
                    return (format == ts_FileTools.FileFormat.Excel);
                case (".pdf"):
                    return ((format == ts_FileTools.FileFormat.Word) || (format == ts_FileTools.FileFormat.Excel) || (format == ts_FileTools.FileFormat.Pdf));
                case (".xps"):
                    return ((format == ts_FileTools.FileFormat.Word) || (format == ts_FileTools.FileFormat.Excel));
                case (".html"):
                    return (format == ts_FileTools.FileFormat.Html);
                case (".htm"):
                    return (format == ts_FileTools.FileFormat.Html);
                default:
                    return (false);
            }
        }

        /// <summary>
        /// Only the two binary template extensions are accepted; ".dotx" or ".xltx" return false
        /// even for the matching format.
        /// </summary>
        public override bool IsValidTemplateExtension(ts_FileTools.FileFormat format, string extension)
        {
            if (string.IsNullOrEmpty(extension)) {
                return (false);
            }
            switch (extension.ToLowerInvariant()) {
                case (".dot"):
                    return (format == ts_FileTools.FileFormat.Word);
                case (".xlt"):
                    return (format == ts_FileTools.FileFormat.Excel);
                default:
                    return (false);
            }
        }

        #endregion

        #region protected

        /// <summary>
        /// Lists the Excel writers this mode offers: workbook, template, PDF and XPS.
        /// GetExcelExporter chooses among the same four types.
        /// </summary>
        protected override ITsDocumentExporter[] GetSupportedExcelExporter()
        {
            return (new ITsDocumentExporter[] { 
                      new TsDocumentToXlsExporter(), 
                      new TsDocumentToXltExporter(), 
                      new TsDocumentToAsposeCellsPdfExporter(), 
                      new TsDocumentToAsposeCellsXpsExporter(), 
                    });
        }

        /// <summary>
        /// Word counterpart of the Excel list: document, template, PDF and XPS writers, matching
        /// what GetWordExporter returns.
        /// </summary>
        protected override ITsDocumentExporter[] GetSupportedWordExporter()
        {
            return (new ITsDocumentExporter[] { 
                      new TsDocumentToDocExporter(), 
                      new TsDocumentToDotExporter(), 
                      new TsDocumentToAsposeWordsPdfExporter(), 
                      new TsDocumentToAsposeWordsXpsExporter(), 
                    });
        }

        /// <summary>
        /// The switch compares case-sensitively, so ".DOC" returns null. Newer Word and
        /// OpenDocument text extensions are written by the binary exporter: a ".docx" or ".odt"
        /// target yields TsDocumentToDocExporter. The template extension plays no part in the
        /// choice.
        /// </summary>
        protected override ITsDocumentExporter GetWordExporter(string targetExtension, string templateExtension)
        {
            switch (targetExtension) {
                case (".doc"):
                case (".odt"):
                case (".docx"):
                case (".docm"):
                    return (new TsDocumentToDocExporter());
                case (".dot"):
                case (".dotx"):
                case (".dotm"):
                    return (new TsDocumentToDotExporter());
                case (".pdf"):
                    return (new TsDocumentToAsposeWordsPdfExporter());
                case (".xps"):
                    return (new TsDocumentToAsposeWordsXpsExporter());
                default:
                    return (null);
            }
        }

        /// <summary>
        /// Same mapping for spreadsheets: .xlsx, .xlsm and .ods go to the .xls writer, template
        /// extensions to the .xlt writer, and unknown or differently cased extensions yield null.
        /// </summary>
        protected override ITsDocumentExporter GetExcelExporter(string targetExtension, string templateExtension)
        {
            switch (targetExtension) {
                case (".xls"):
                case (".ods"):
                case (".xlsx"):
                case (".xlsm"):
                    return (new TsDocumentToXlsExporter());
                case (".xlt"):
                case (".xltx"):
                case (".xltm"):
                    return (new TsDocumentToXltExporter());
                case (".pdf"):
                    return (new TsDocumentToAsposeCellsPdfExporter());
                case (".xps"):
                    return (new TsDocumentToAsposeCellsXpsExporter());
                default:
                    return (null);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
