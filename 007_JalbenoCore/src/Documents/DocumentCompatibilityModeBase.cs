/*
 * Base for a document compatibility mode. Subclasses supply the display name, the Id, the default
 * Word and Excel document and template extensions, their exporter lists and their per-extension
 * exporter lookups. This class turns a file format plus extensions into an exporter, a default
 * extension or a file-dialog filter. Excel and Word requests are checked against the target
 * extension before they reach the subclass lookup, while PDF and HTML are handled here.
 */
using System;
using System.Linq;

using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Excel.TsDocumentExporter;
using Jalbeno.Framework.Aspose.Word.TsDocumentExporter;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
	/// <summary>
	/// NOTE: this is a value object that is immutable, if any code needs to change the mode temporarily then 
	/// it must set the value of <see cref="ts_evt.DocumentCompatibilityModeId" /> then call <see cref="IDocumentOutputService.GetCurrentCompatibilityMode" />
	/// </summary>
	public abstract class DocumentCompatibilityModeBase : IDocumentCompatibilityMode
	{
		protected enum DocumentType
		{
			TemplateAndDocument,
			Template,
			Document
		}

		public abstract string DisplayName { get; }
		public abstract string Id { get; }
		protected abstract string DefaultWordDocumentExtension { get; }
		protected abstract string DefaultExcelDocumentExtension { get; }
		protected abstract string DefaultWordTemplateExtension { get; }
		protected abstract string DefaultExcelTemplateExtension { get; }

		public abstract string GetDocumentExtensionForTemplateExtension(string templateExtension);

		public abstract bool IsValidDocumentExtension(ts_FileTools.FileFormat format, string extension);

		public abstract bool IsValidTemplateExtension(ts_FileTools.FileFormat format, string extension);

		/// <summary>
		/// Returns null for an unknown format, for an Excel or Word target extension that tool does
		/// not support, or when the subclass or PDF lookup finds nothing. HTML always yields a new
		/// HTML exporter, whatever the extensions.
		/// </summary>
		[CanBeNull]
		public ITsDocumentExporter GetExporter(ts_FileTools.FileFormat format, string targetExtension, string templateExtension)
		{
			switch (format)
			{
				case ts_FileTools.FileFormat.Excel:
					if (!ts_FileTools.IsExtensionSupportedByExcel(targetExtension))
						return null;
					return GetExcelExporter(targetExtension, templateExtension);
				case ts_FileTools.FileFormat.Word:
					if (!ts_FileTools.IsExtensionSupportedByWord(targetExtension))
						return null;
					return GetWordExporter(targetExtension, templateExtension);
				case ts_FileTools.FileFormat.Pdf:
					return GetPdfExporter(targetExtension, templateExtension);
				case ts_FileTools.FileFormat.Html:
					return new TsDocumentToHtmlExporter();
				default:
					return null;
			}
		}

		protected abstract ITsDocumentExporter[] GetSupportedExcelExporter();
		protected abstract ITsDocumentExporter[] GetSupportedWordExporter();

		/// <summary>
		/// Builds a pipe-separated description|pattern filter as file dialogs use it, with three
		/// entries in order: Word default document, Excel default document, then PDF. Each pattern
		/// is '*' followed directly by the extension.
		/// </summary>
		public string GetDefaultFileFilter()
		{
			return $"{DisplayName} (*{DefaultWordDocumentExtension})|*{DefaultWordDocumentExtension}|" +
				$"{DisplayName} (*{DefaultExcelDocumentExtension})|*{DefaultExcelDocumentExtension}|" +
				$"(*.pdf)|*.pdf";
		}

		protected abstract ITsDocumentExporter GetWordExporter(string targetExtension, string templateExtension);
		protected abstract ITsDocumentExporter GetExcelExporter(string targetExtension, string templateExtension);

		/// <summary>
		/// Unknown formats yield an empty string rather than null.
		/// </summary>
		public string GetDefaultDocumentExtension(ts_FileTools.FileFormat format)
		{
			switch (format)
			{
				case ts_FileTools.FileFormat.Excel:
					return DefaultExcelDocumentExtension;
				case ts_FileTools.FileFormat.Word:
					return DefaultWordDocumentExtension;
				case ts_FileTools.FileFormat.Pdf:
					return SupportedFormatExtensions.Pdf;
				case ts_FileTools.FileFormat.Html:
					return SupportedFormatExtensions.Html;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Same mapping as for documents, except that Word and Excel return their template
		/// defaults; PDF and HTML reuse their document extensions.
		/// </summary>
		public string GetDefaultTemplateExtension(ts_FileTools.FileFormat format)
		{
			switch (format)
			{
				case ts_FileTools.FileFormat.Excel:
					return DefaultExcelTemplateExtension;
				case ts_FileTools.FileFormat.Word:
					return DefaultWordTemplateExtension;
				case ts_FileTools.FileFormat.Pdf:
					return SupportedFormatExtensions.Pdf;
				case ts_FileTools.FileFormat.Html:
					return SupportedFormatExtensions.Html;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// PDF always gets the Aspose.Words PDF exporter here, whatever the template. The PDF and
		/// HTML arrays are created anew on each call, and unknown formats get an empty array.
		/// </summary>
		public ITsDocumentExporter[] GetSupportedExporter(ts_FileTools.FileFormat format)
		{
			switch (format)
			{
				case ts_FileTools.FileFormat.Excel:
					return GetSupportedExcelExporter();
				case ts_FileTools.FileFormat.Word:
					return GetSupportedWordExporter();
				case ts_FileTools.FileFormat.Pdf:
					return new ITsDocumentExporter[] { new TsDocumentToAsposeWordsPdfExporter() };
				case ts_FileTools.FileFormat.Html:
					return new ITsDocumentExporter[] { new TsDocumentToHtmlExporter() };
				default:
					return Array.Empty<ITsDocumentExporter>();
			}
		}

		/// <summary>
		/// Takes the path's extension and maps it from a document to a template extension. It keeps
		/// that extension only if a Word or Excel exporter has it and an exporter of the requested
		/// format matches it. Otherwise it returns the format's default template extension, which
		/// also covers a path with no extension.
		/// </summary>
		public string GetTemplateExtension(ts_FileTools.FileFormat format, string fileNameAndPath)
		{
			var extension = System.IO.Path.GetExtension(fileNameAndPath);
			if (!string.IsNullOrEmpty(extension))
				extension = ts_FileTools.GetTemplateExtensionForDocumentExtension(extension);

			// FileExtension is compared with a dot prefixed, since Path.GetExtension keeps the
			// leading dot.
			if (string.IsNullOrEmpty(extension) || !IsValidExtension(extension)
				|| GetSupportedExporter(format).All(e => $".{e.FileExtension}" != extension))
				return GetDefaultTemplateExtension(format);

			return extension;
		}

		/// <summary>
		/// Ignores the format: true if any Word or Excel exporter of the subclass has this
		/// extension, compared without its leading dot. Null or empty gives false.
		/// </summary>
		public bool IsValidExtension(string extension)
		{
			if (string.IsNullOrEmpty(extension))
				return false;

			if (extension.StartsWith(".")) extension = extension.Right(extension.Length - 1);

			if (GetSupportedWordExporter().Any(e => e.FileExtension == extension))
				return true;
			if (GetSupportedExcelExporter().Any(e => e.FileExtension == extension))
				return true;

			return false;
		}

		/// <summary>
		/// Only a PDF target gets an exporter. A Word template selects the Aspose.Words exporter,
		/// an Excel template the Aspose.Cells one, and anything else falls back to Aspose.Words.
		/// </summary>
		[CanBeNull]
		private ITsDocumentExporter GetPdfExporter(string targetExtension, string templateExtension)
		{
			if (targetExtension != SupportedFormatExtensions.Pdf)
				return null;

			if (ts_FileTools.IsExtensionSupportedByWord(templateExtension))
				return new TsDocumentToAsposeWordsPdfExporter();
			if (ts_FileTools.IsExtensionSupportedByExcel(templateExtension))
				return new TsDocumentToAsposeCellsPdfExporter();

			return new TsDocumentToAsposeWordsPdfExporter();
		}

		[CanBeNull]
		private ITsDocumentExporter GetHtmlExporter(string targetExtension, string templateExtension)
		{
			if (targetExtension != SupportedFormatExtensions.Html)
				return null;

			if (ts_FileTools.IsExtensionSupportedByWord(templateExtension))
				return new TsDocumentToAsposeWordsPdfExporter();
			if (ts_FileTools.IsExtensionSupportedByExcel(templateExtension))
				return new TsDocumentToAsposeCellsPdfExporter();

			return new TsDocumentToAsposeWordsPdfExporter();
		}
	}
}
