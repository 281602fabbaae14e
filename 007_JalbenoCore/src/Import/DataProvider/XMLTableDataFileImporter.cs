/*
 * Imports an XML file with Aspose.Cells into the Sheet1 worksheet of a new workbook, starting at
 * the top-left cell, and exports a worksheet region as a string DataTable. The workbook is cached
 * per instance by path, and both public methods load it first. GetTable takes the start cell,
 * column count, worksheet and header flag from the settings, but always exports down to the last
 * data row of the sheet.
 */
namespace Jalbeno.Core.Import.DataProvider;

#region

using Aspose.Cells;
using Framework.Annotations;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

#endregion

public class XMLTableDataFileImporter : ITableDataFileImportProvider
{
    /// <summary>
    /// Loaded on first use and kept while later calls pass the same file path; a different path
    /// loads that file instead.
    /// </summary>
    protected Workbook? m_workbook;

    private string? m_workbookFile;

    #region Public Methods and Operators

    public DataImportFileFormatSettings GetDefaultSettings(string file)
    {
        var result = new ExcelDataImportFileFormatSettings();
        ImportWorkbook(file);
        result.ColumnCount = m_workbook!.Worksheets[0].Cells.MaxDataColumn + 1;
        return result;
    }

    protected void ImportWorkbook(string file)
    {
        if (m_workbook == null || m_workbookFile != file)
        {
            m_workbook = new Workbook();
            m_workbook.ImportXml(file, "Sheet1", 0, 0);
            m_workbookFile = file;
        }
    }

    [CanBeNull]
    public DataTable? GetTable(string file, DataImportFileFormatSettings? settings, ref FileImportResult result,
        ref StringBuilder logBuilder)
    {
        if (settings == null)
        {
            settings = new XmlDataImportFileFormatSettings();
        }

        ImportWorkbook(file);
        // Both the XmlDataImportFileFormatSettings default and any settings passed in must be
        // ExcelDataImportFileFormatSettings, or this cast throws.
        var s = (ExcelDataImportFileFormatSettings)settings;
        return m_workbook!.Worksheets[s.SelectedWorksheet].Cells.ExportDataTableAsString(
            s.StartAtRow,
            s.StartAtColumn,
            m_workbook.Worksheets[s.SelectedWorksheet].Cells.MaxDataRow + 1,
            s.ColumnCount,
            s.HasHeaderRow);
    }

    public HashSet<string> SupportsFormats => new(StringComparer.OrdinalIgnoreCase)
    {
        "xml"
    };

    public string Name => "XML";

    public bool SupportsFormat(string extension)
    {
        return SupportsFormats.Contains(extension);
    }

    #endregion
}
