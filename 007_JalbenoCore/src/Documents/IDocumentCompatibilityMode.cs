using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Localization;
using static Jalbeno.Framework.Tools.ts_FileTools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Groups the file extensions and exporters that one document compatibility setting accepts. Id
    /// identifies the mode and must not be null; DisplayName is the localized text shown to users.
    /// </summary>
    public interface IDocumentCompatibilityMode
    {
        string GetDefaultFileFilter();

        [LocalizationRequired]
        [NotNull]
        string DisplayName { get; }

        [NotNull]
        string Id { get; }

        /// <summary>
        /// May return null when no exporter fits this format and extension pair, so callers must
        /// check before exporting.
        /// </summary>
        [CanBeNull]
        ITsDocumentExporter GetExporter(FileFormat format, [NotNull] string targetExtension, string templateExtension);

        [NotNull]
        string GetDefaultDocumentExtension(FileFormat format);

        [NotNull]
        string GetDefaultTemplateExtension(FileFormat format);

        /// <summary>
        /// Gets the appropriated target extension for the given template extension.
        /// </summary>
        /// <param name="templateExtension">The template extension to get the corresponding extension for.</param>
        /// <returns>The corresponding extension or null if no value was found.</returns>
        [CanBeNull]
        string GetDocumentExtensionForTemplateExtension(string templateExtension);

        ITsDocumentExporter[] GetSupportedExporter(FileFormat format);

        /// <summary>
        /// Never returns null, so callers can use the result directly as an extension.
        /// </summary>
        [NotNull]
        string GetTemplateExtension(FileFormat format, string fileNameAndPath);

        /// <summary>
        /// Ist die gegebene Datei-Extension gültig im gegebenen Dateiformat?
        /// </summary>
        bool IsValidExtension(string extension);
        /// <summary>
        /// Unlike IsValidExtension, these two check the extension against one given format,
        /// separately for documents and templates.
        /// </summary>
        bool IsValidDocumentExtension(FileFormat format, string extension);
        bool IsValidTemplateExtension(FileFormat format, string extension);
    }
}
