/*
 * Holds Excel worksheet selection and range options for file imports; the row and column counts
 * default to int.MaxValue, and a header row is assumed by default.
 */
using System.Collections.Generic;
using Aspose.Cells;
using Jalbeno.Core.Import;

namespace Jalbeno.Core.Import
{
    public class ExcelDataImportFileFormatSettings : DataImportFileFormatSettings
    {
        public string WorkSheetName { get; set; }
        public int StartAtRow { get; set; }
        public int StartAtColumn { get; set; }
        public int SelectedWorksheet { get; set; }
        public bool HasHeaderRow { get; set; } = true;
        public int RowCount { get; set; } = int.MaxValue;
        public int ColumnCount { get; set; } = int.MaxValue;
        public List<Worksheet> Worksheets = new List<Worksheet>();
    }
}
