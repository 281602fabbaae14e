/*
 * Compatibility mode whose defaults are the Docx and Xlsx document extensions and the Dotx and
 * Xltx template extensions. Exporters come from two static tables keyed by extension, which the
 * base class reaches through the format-specific lookups. The validation methods classify an
 * extension with a switch on its lower-cased form.
 */
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Excel.TsDocumentExporter;
using Jalbeno.Framework.Aspose.Word.TsDocumentExporter;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
	/// <summary>
	/// NOTE: this is a value object that is immutable, if any code needs to change the mode temporarily then 
	/// it must set the value of <see cref="ts_evt.DocumentCompatibilityModeId" /> then call <see cref="IDocumentOutputService.GetCurrentCompatibilityMode" />
	/// </summary>
	[UsedImplicitly]
	public class Office2007To2013CompatibilityMode : DocumentCompatibilityModeBase
	{
		/// <summary>
		/// Static, so every instance and every save share the same exporter objects. PDF and XPS
		/// map to Aspose.Words-based exporters here and to Aspose.Cells-based ones in the Excel
		/// table; the format the base class routes by decides which table is used.
		/// </summary>
		private static readonly Dictionary<string, ITsDocumentExporter> WordExporterLookup = new Dictionary<string, ITsDocumentExporter>
		{
				{ SupportedFormatExtensions.Docx, new TsDocumentToDocxExporter() },
				{ SupportedFormatExtensions.Doc, new TsDocumentToDocExporter() },
				{ SupportedFormatExtensions.Docm, new TsDocumentToDocmExporter() },
				{ SupportedFormatExtensions.Odt, new TsDocumentToOpenDocumentTextExporter() },
				{ SupportedFormatExtensions.Dot, new TsDocumentToDotExporter() },
				{ SupportedFormatExtensions.Dotx, new TsDocumentToDotxExporter() },
				{ SupportedFormatExtensions.Dotm, new TsDocumentToDotmExporter() },
				{ SupportedFormatExtensions.Pdf, new TsDocumentToAsposeWordsPdfExporter() },
				{ SupportedFormatExtensions.Xps, new TsDocumentToAsposeWordsXpsExporter() }
		};

		private static readonly Dictionary<string, ITsDocumentExporter> ExcelExporterLookup = new Dictionary<string, ITsDocumentExporter>
		{
				{ SupportedFormatExtensions.Xlsx, new TsDocumentToXlsxExporter() },
				{ SupportedFormatExtensions.Xls, new TsDocumentToXlsExporter() },
				{ SupportedFormatExtensions.Xlsm, new TsDocumentToXlsmExporter() },
				{ SupportedFormatExtensions.Xlt, new TsDocumentToXltExporter() },
				{ SupportedFormatExtensions.Xltx, new TsDocumentToXltxExporter() },
				{ SupportedFormatExtensions.Xltm, new TsDocumentToXltmExporter() },
				{ SupportedFormatExtensions.Ods, new TsDocumentToOpenDocumentSpreadsheetExporter() },
				{ SupportedFormatExtensions.Pdf, new TsDocumentToAsposeCellsPdfExporter() },
				{ SupportedFormatExtensions.Xps, new TsDocumentToAsposeCellsXpsExporter() }
		};

		public override string DisplayName
		{
			get { return Resources.Office2007To2013CompatibilityMode_DisplayName; }
		}

		public override string Id
		{
			get { return SupportedOfficeCompatibilityModes.Office2007To2013CompatibilityMode; }
		}

		protected override string DefaultWordDocumentExtension
		{
			get { return SupportedFormatExtensions.Docx; }
		}

		protected override string DefaultExcelDocumentExtension
		{
			get { return SupportedFormatExtensions.Xlsx; }
		}

		protected override string DefaultWordTemplateExtension
		{
			get { return SupportedFormatExtensions.Dotx; }
		}

		protected override string DefaultExcelTemplateExtension
		{
			get { return SupportedFormatExtensions.Xltx; }
		}

		/// <summary>
		/// Delegates to the shared file tools; this mode adds no mapping of its own.
		/// </summary>
		public override string GetDocumentExtensionForTemplateExtension(string templateExtension)
		{
			return ts_FileTools.GetDocumentExtensionForTemplateExtension(templateExtension);
		}

		/// <summary>
		/// Template extensions such as Dot or Xlt give false here. PDF is accepted for Word, Excel
		/// and PDF, XPS only for Word and Excel, and Htm and Html only for HTML; case is ignored.
		/// </summary>
		public override bool IsValidDocumentExtension(ts_FileTools.FileFormat format, string extension)
		{
			if (string.IsNullOrEmpty(extension))
				return false;

			switch (extension.ToLowerInvariant())
			{
				case SupportedFormatExtensions.Doc:
				case SupportedFormatExtensions.Odt:
				case SupportedFormatExtensions.Docx:
				case SupportedFormatExtensions.Docm:
					return format == ts_FileTools.FileFormat.Word;
				case SupportedFormatExtensions.Ods:
				case SupportedFormatExtensions.Xls:
				case SupportedFormatExtensions.Xlsx:
				case SupportedFormatExtensions.Xlsm:
					return format == ts_FileTools.FileFormat.Excel;
				case SupportedFormatExtensions.Pdf:
					return format == ts_FileTools.FileFormat.Word || format == ts_FileTools.FileFormat.Pdf || format == ts_FileTools.FileFormat.Excel;
				case SupportedFormatExtensions.Xps:
					return format == ts_FileTools.FileFormat.Word || format == ts_FileTools.FileFormat.Excel;
				case SupportedFormatExtensions.Htm:
				case SupportedFormatExtensions.Html:
					return format == ts_FileTools.FileFormat.Html;
				default:
					return false;
			}
		}

		/// <summary>
		/// Accepts only the three Word template extensions for Word and the three Excel ones for
		/// Excel. PDF, XPS and document extensions give false.
		/// </summary>
		public override bool IsValidTemplateExtension(ts_FileTools.FileFormat format, string extension)
		{
			if (string.IsNullOrEmpty(extension))
				return false;

			switch (extension.ToLowerInvariant())
			{
				case SupportedFormatExtensions.Dot:
				case SupportedFormatExtensions.Dotx:
				case SupportedFormatExtensions.Dotm:
					return format == ts_FileTools.FileFormat.Word;
				case SupportedFormatExtensions.Xlt:
				case SupportedFormatExtensions.Xltx:
				case SupportedFormatExtensions.Xltm:
					return format == ts_FileTools.FileFormat.Excel;
				default:
					return false;
			}
		}

		/// <summary>
		/// Feeds the base class's IsValidExtension and GetTemplateExtension, which match on each
		/// exporter's FileExtension rather than on the table keys.
		/// </summary>
		protected override ITsDocumentExporter[] GetSupportedExcelExporter()
		{
			return ExcelExporterLookup.Select(e => e.Value).ToArray();
		}

		protected override ITsDocumentExporter[] GetSupportedWordExporter()
		{
			return WordExporterLookup.Select(e => e.Value).ToArray();
		}

		/// <summary>
		/// templateExtension is ignored. The lookup uses the dictionary's default comparer, so
		/// unlike the validation methods it is case-sensitive.
		/// </summary>
		protected override ITsDocumentExporter GetWordExporter(string targetExtension, string templateExtension)
		{
			if (WordExporterLookup.TryGetValue(targetExtension, out var exporter))
				return exporter;

			return null;
		}

		/// <summary>
		/// Same as the Word lookup but against the Excel table, so a PDF target here yields the
		/// Aspose.Cells PDF exporter.
		/// </summary>
		protected override ITsDocumentExporter GetExcelExporter(string targetExtension, string templateExtension)
		{
			if (ExcelExporterLookup.TryGetValue(targetExtension, out var exporter))
				return exporter;

			return null;
		}
	}
}
