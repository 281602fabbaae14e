/*
 * Lower-case file extension constants without a leading dot, in the same form as
 * ITsDocumentExporter.FileExtension: text-document formats first, then spreadsheet, fixed-layout
 * and web formats.
 */
namespace Jalbeno.Framework.Document
{
    /// <summary>The file extensions (without dot) documents can be saved in.</summary>
    public static class SupportedFormatExtensions
    {
        public const string Doc = "doc";
        public const string Docm = "docm";
        public const string Docx = "docx";
        public const string Dot = "dot";
        public const string Dotm = "dotm";
        public const string Dotx = "dotx";
        public const string Odt = "odt";
        /// <summary>
        /// Spreadsheet formats, with their template variants and ODS.
        /// </summary>
        public const string Xls = "xls";
        public const string Xlsm = "xlsm";
        public const string Xlsx = "xlsx";
        public const string Xlt = "xlt";
        public const string Xltm = "xltm";
        public const string Xltx = "xltx";
        public const string Ods = "ods";
        public const string Pdf = "pdf";
        public const string Xps = "xps";
        /// <summary>
        /// Both HTML spellings are kept as separate constants.
        /// </summary>
        public const string Html = "html";
        public const string Htm = "htm";
    }
}
