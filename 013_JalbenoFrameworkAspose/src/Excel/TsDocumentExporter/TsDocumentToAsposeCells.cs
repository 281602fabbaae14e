/*
 * Exports a TsDocument through Aspose.Cells into a spreadsheet, PDF or XPS file or stream. The
 * filename-template overloads open the template as a stream, dispose it afterwards, and hand it to
 * the stream-template overloads. Those overloads build the workbook in GetExcelDocument, evaluate
 * formulas when both the exporter and the document ask for it, and save in ExportFileFormat. The
 * subclasses only choose the save format, the file extension, the description text and whether
 * formulas must be calculated.
 */
using System;
using System.IO;
using System.Linq;
using Aspose.Cells;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer;
using Jalbeno.Framework.Aspose.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentExporter
{
	public abstract class TsDocumentToAsposeCellsExporter : ITsDocumentExporter
	{
	    public abstract SaveFormat ExportFileFormat { get; }

	    public abstract string FileExtension { get; }
	    public abstract string Description { get; }

		/// <summary>
		/// Loads the Aspose licence once, before any exporter type is first used, so every workbook
		/// built here is created under it.
		/// </summary>
		static TsDocumentToAsposeCellsExporter()
		{
			AsposeTools.LoadLicense();
		}


	    /// <summary>
	    /// Has no setter, so it stays false unless a subclass overrides it; the PDF and XPS
	    /// exporters return true so that formulas are evaluated before those formats are written.
	    /// </summary>
	    public virtual bool NeedsCalculation { get; }

	    public void Save(TsDocument document, string saveInFilename, string templateFileName = null)
		{
		    // A null or empty template name means "no template", and the workbook then starts
		    // empty.
		    if (string.IsNullOrEmpty(templateFileName))
		    {
		        Save(document, saveInFilename, (Stream)null);
		    }
		    else
		    {
                // The template stream only has to live until the workbook is built and saved, so
                // it is disposed right after the inner Save returns.
                using (Stream stream = WordTools.GetStream(templateFileName))
                    Save(document, saveInFilename, stream);
            }
        }
		public void Save(TsDocument document, Stream saveInStream, string templateFileName = null)
		{
            if (string.IsNullOrEmpty(templateFileName))
		    {
		        Save(document, saveInStream, (Stream)null);
            }
            else
            {
                using (Stream stream = WordTools.GetStream(templateFileName))
                    Save(document, saveInStream, stream);
            }
		}

        public void Save(TsDocument document, string saveInFilename, Stream templateStream = null)
        {
            Workbook wb = GetExcelDocument(document, templateStream);
            // Calculation runs only when both the exporter format needs it and the document asks
            // for it; otherwise formulas are saved unevaluated.
            if (NeedsCalculation && document.CalculateFormula)
            {
                wb.CalculateFormula();
            }
            wb.Save(saveInFilename, ExportFileFormat);
        }

	    public void Save(TsDocument document, Stream saveInStream, Stream templateStream = null)
	    {
	        Workbook wb = GetExcelDocument(document, templateStream);
            if (NeedsCalculation && document.CalculateFormula)
            {
                wb.CalculateFormula();
            }
            wb.Save(saveInStream, ExportFileFormat);
	    }

	    /// <summary>
	    /// Builds the workbook from the optional template, renders every document element into it
	    /// and stamps its creation time.
	    /// </summary>
	    private Workbook GetExcelDocument(TsDocument document, [CanBeNull] Stream streamTemplate)
		{
			Workbook wb;

			if (streamTemplate == null)
				wb = new Workbook();
		    else if (document.MailMergeOptions?.FieldConverter != null)
            {
                ExcelFieldMerger merger = new ExcelFieldMerger(document.MailMergeOptions.FieldConverter, streamTemplate);
                wb = merger.MergeFile();
            }
            else
				wb = new Workbook(streamTemplate);

			// The type check is exact, so subclasses of SectionElement do not count; when such a
			// section exists, all existing sheets, including those from the template, are removed
			// before rendering.
			if(document.Elements.Any(n => n.GetType() == typeof (SectionElement)))
				wb.Worksheets.Clear();

			// Rendering writes into wb through the renderers that RendererFactory hands out, so
			// the same workbook instance must be passed here.
			document.RenderDocument(new RendererFactory(wb));

			wb.BuiltInDocumentProperties.CreatedTime = DateTime.Now;

			return wb;
		}
        
        
    }

    public class TsDocumentToAsposeCellsPdfExporter : TsDocumentToAsposeCellsExporter
    {
        public override bool NeedsCalculation => true;

        public override SaveFormat ExportFileFormat => SaveFormat.Pdf;
        public override string FileExtension => "pdf";
        public override string Description => Resources.TsDocumentToAsposeCellsPdfExporter_Description;
    }

    public class TsDocumentToAsposeCellsXpsExporter : TsDocumentToAsposeCellsExporter
    {
        public override bool NeedsCalculation => true;

        public override SaveFormat ExportFileFormat => SaveFormat.Xps;
        public override string FileExtension => "xps";
        public override string Description => Resources.TsDocumentToAsposeCellsXpsExporter_Description;
    }

    public class TsDocumentToXlsExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Excel97To2003;
        public override string FileExtension => "xls";
        public override string Description => Resources.TsDocumentToXlsExporter_FormatDescription;
    }

    public class TsDocumentToXlsmExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Xlsm;
        public override string FileExtension => "xlsm";
        public override string Description => Resources.TsDocumentToXlsmExporter_Description;
    }

    public class TsDocumentToXlsxExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Xlsx;
        public override string FileExtension => "xlsx";
        public override string Description => Resources.TsDocumentToXlsxExporter_FormatDescription;
    }

    public class TsDocumentToXltExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Excel97To2003;
        public override string FileExtension => "xlt";
        public override string Description => Resources.TsDocumentToXltExporter_Description;
    }

    public class TsDocumentToOpenDocumentSpreadsheetExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Ods;
        public override string FileExtension => "ods";
        public override string Description => Resources.TsDocumentToOpenDocumentSpreadsheetExporter_Description;
    }

    public class TsDocumentToXltmExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Xltm;
        public override string FileExtension => "xltm";
        public override string Description => Resources.TsDocumentToXltmExporter_Description;
    }

    public class TsDocumentToXltxExporter : TsDocumentToAsposeCellsExporter
    {
        public override SaveFormat ExportFileFormat => SaveFormat.Xltx;
        public override string FileExtension => "xltx";
        public override string Description => Resources.TsDocumentToXltxExporter_Description;
    }
}
