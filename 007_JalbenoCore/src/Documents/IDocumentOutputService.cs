using System.IO;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using static Jalbeno.Framework.Tools.ts_FileTools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Saves content to disk in a chosen FileFormat, optionally through a template, and reports the
    /// outcome as a FileOperationResult.
    /// </summary>
    public interface IDocumentOutputService
    {
        FileOperationResult SaveDocumentWithPath(string fileNameAndPath, FileOperationHandler fileOperationHandler);

        /// <summary>
        /// randomizeFileName defaults to true, so callers that need exactly the given file name
        /// must pass false explicitly.
        /// </summary>
        FileOperationResult SaveDocument(FileFormat format,
                                                string fileNameAndPath,
                                                TsDocument document,
                                                bool forceAutoOpen = false,
                                                nint? ownerHandle = null,
                                                bool randomizeFileName = true);

        /// <summary>
        /// Same defaults as the TsDocument overload, but the content is written through the given
        /// handler.
        /// </summary>
        FileOperationResult SaveDocument(FileFormat format,
                                                string fileNameAndPath,
                                                FileOperationHandler fileOperationHandler,
                                                bool forceAutoOpen = false,
                                                nint? ownerHandle = null,
                                                bool randomizeFileName = true);

        IDocumentCompatibilityMode GetCurrentCompatibilityMode();

        /// <summary>
        /// format is a params array of nullable values, so callers may pass no format, one, or
        /// several candidates, including null entries.
        /// </summary>
        OperationResult<ts_DataTemplate> GetTemplateResult(tsReportType reportType, ts_Module module, params FileFormat?[] format);

        /// <summary>
        /// Führt das Exportieren einer Datei durch
        /// </summary>
        /// <param name="format">Der Exortformat</param>
        /// <param name="document">Der zu exportierende Inhalt</param>
        /// <param name="fileNameAndPath">Zie zu exportierende Datei mit allen nützelichen Informationen. Falls die Template-Option gesetzt ist und das 
        /// Exportformat ein anders sein wird als das Template, wird der Exortformat überchrieben.</param>
        /// <param name="templateOrExtension">Extension der Ausgabedatei</param>
        /// <param name="forceAutoOpen">Flag ob die Datei unmittelbar nach dem Speichern automatisch geöffnet werden soll</param>

        FileOperationResult SaveDocumentInternal(FileFormat format,
                                                        string document,
                                                        [CanBeNull] string templateOrExtension,
                                                        FileOperationHandler fileOperationHandler,
                                                        bool forceAutoOpen = false,
                                                        nint? ownerHandle = null,
                                                        bool randomizeFileName = true);


        /// <summary>
        /// Takes no auto-open, owner window or randomizing options, unlike SaveDocument.
        /// </summary>
        FileOperationResult SilentSaveTsDocument(FileFormat format,
                                                         string fileNameAndPath,
                                                         TsDocument document);

        /// <summary>
        /// May return null, so callers must check before reading; makeLocalCopy defaults to true.
        /// </summary>
        [CanBeNull]
        Stream GetTemplateStream(ts_DataTemplate template, bool makeLocalCopy = true);
    }
}
