/*
 * Convenience overloads that build a path in the document storage for an area and file name, using
 * the extension chosen by the current compatibility mode. They then save there with file-name
 * randomization turned off.
 */
using System.IO;

using Jalbeno.Core.Services;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
	public static class DocumentOutputServiceExtensions
	{
		public static FileOperationResult SaveDocument(this IDocumentOutputService service, ts_FileTools.FileFormat format, string area, string fileName, TsDocument document,
			bool forceAutoOpen = false, System.IntPtr? ownerHandle=null)
		{
			var documentFilePath = service.GetDocumentFilePath(format, area, fileName);
			return service.SaveDocument(format, documentFilePath, document, forceAutoOpen, ownerHandle, false);
		}

		public static FileOperationResult SaveDocument(this IDocumentOutputService service, ts_FileTools.FileFormat format, string area, string fileName,
			[CanBeNull] string templateOrExtension, FileOperationHandler fileOperationHandler, bool forceOpen = false, System.IntPtr? ownerHandle=null)
		{
			var documentFilePath = service.GetDocumentFilePath(format, area, fileName, templateOrExtension);
			return service.SaveDocumentInternal(format, documentFilePath, templateOrExtension, fileOperationHandler, forceOpen, ownerHandle, false);
		}

		/// <summary>
		/// A document extension from templateOrExtension is kept, a template extension is mapped to
		/// its document counterpart, and otherwise the mode's default for the format is used. Only
		/// the part from the last dot counts, so a full template path works as well as an extension
		/// with its dot.
		/// </summary>
		public static string GetDocumentFilePath(this IDocumentOutputService service, ts_FileTools.FileFormat format, [CanBeNull] string area, string fileName,
			string templateOrExtension = null)
		{
			var compatibilityMode = service.GetCurrentCompatibilityMode();
			string fileExtension = null;
			if (!string.IsNullOrEmpty(templateOrExtension))
			{
				var ext = System.IO.Path.GetExtension(templateOrExtension);
				if (compatibilityMode.IsValidDocumentExtension(format, ext))
					fileExtension = ext;
				else if (compatibilityMode.IsValidTemplateExtension(format, ext))
					fileExtension = compatibilityMode.GetDocumentExtensionForTemplateExtension(ext);
			}

			if (string.IsNullOrEmpty(fileExtension))
				fileExtension = compatibilityMode.GetDefaultDocumentExtension(format);

			// Dots in the file name become underscores, so "Report.v2" becomes "Report_v2" instead
			// of gaining an extension.
			return ts_FileTools.GetDocName(ts_FileTools.GetDocumentsStorage(area), ts_FileTools.GetSafeFileName(fileName.Replace('.', '_')), fileExtension);
		}
	}
}
