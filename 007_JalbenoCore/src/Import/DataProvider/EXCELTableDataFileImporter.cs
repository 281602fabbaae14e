/*
 * Loads spreadsheet files with Aspose.Cells and exports a region of one worksheet as a DataTable
 * whose cells are strings. GetDefaultSettings and GetTable both call ImportWorkbook first.
 * ImportWorkbook keeps one Workbook per instance and reloads it whenever the path differs from the
 * last one, so alternating between two files reloads each time. GetTable uses the worksheet, start
 * cell, size and header flag from the settings; with no settings it spans the used range of the
 * first worksheet.
 */
namespace Jalbeno.Core.Import.DataProvider;

#region

using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

#endregion

public class EXCELTableDataFileImporter : ITableDataFileImportProvider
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
        // MaxDataColumn is the zero-based index of the last column holding data, so data in
        // columns A to D gives 3 + 1 = 4 columns.
        result.ColumnCount = m_workbook!.Worksheets[0].Cells.MaxDataColumn + 1;
        return result;
    }

    /// <summary>
    /// Must run before m_workbook is read, since the null-forgiving uses of m_workbook elsewhere
    /// rely on it.
    /// </summary>
    protected void ImportWorkbook(string file)
    {
        // The workbook is reloaded only when a different file is requested.
        if (m_workbook == null || m_workbookFile != file)
        {
            m_workbook = new Workbook(file);
            m_workbookFile = file;
        }
    }

    public DataTable? GetTable(string file, DataImportFileFormatSettings? settings, ref FileImportResult result,
        ref StringBuilder logBuilder)
    {
        ImportWorkbook(file);
        if (settings == null)
        {
            settings = new ExcelDataImportFileFormatSettings
            {
                ColumnCount = m_workbook!.Worksheets[0].Cells.MaxDataColumn + 1,
                RowCount = m_workbook.Worksheets[0].Cells.MaxDataRow + 1
            };
        }

        // Settings of any type that is not ExcelDataImportFileFormatSettings or derived from it
        // make this cast throw InvalidCastException.
        var s = (ExcelDataImportFileFormatSettings)settings;

        return m_workbook!.Worksheets[s.SelectedWorksheet].Cells.ExportDataTableAsString(
            s.StartAtRow,
            s.StartAtColumn,
            s.RowCount,
            s.ColumnCount,
            s.HasHeaderRow);
    }

    /// <summary>
    /// Entries carry no leading dot, so SupportsFormat matches "XLSX" but not ".xlsx".
    /// </summary>
    public HashSet<string> SupportsFormats => new(StringComparer.OrdinalIgnoreCase)
    {
        "xls", "xla", "xlt", "xlm", "xlw", "xlsx", "xlsm", "xlsb", "xlam", "xltx", "xltm"
    };

    public string Name => "EXCEL";

    public bool SupportsFormat(string extension)
    {
        return SupportsFormats.Contains(extension);
    }

    #endregion
}
