// Stand-in for Aspose.Cells.Cells (paid library, not served): the cells of a sheet, made when first asked for.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Aspose.Cells
{
    public class Cells
    {
        private const double PixelsPerPoint = 96.0 / 72;
        private const double StandardWidth = 8.43;
        private const double StandardHeight = 12.75;
        private readonly Dictionary<(int, int), Cell> m_cells = new Dictionary<(int, int), Cell>();
        private readonly Dictionary<int, double> m_columnWidths = new Dictionary<int, double>();
        private readonly Dictionary<int, double> m_rowHeights = new Dictionary<int, double>();
        private readonly List<CellArea> m_merged = new List<CellArea>();

        internal Cells(Worksheet worksheet) { Worksheet = worksheet; }

        public Worksheet Worksheet { get; }

        public Cell this[int row, int column]
        {
            get
            {
                if (!m_cells.TryGetValue((row, column), out var cell)) m_cells[(row, column)] = cell = new Cell(Worksheet, row, column);
                return cell;
            }
        }

        public Cell this[string cellName]
        {
            get { CellsHelper.CellNameToIndex(cellName, out int row, out int column); return this[row, column]; }
        }

        internal Cell Find(int row, int column) => m_cells.TryGetValue((row, column), out var cell) ? cell : null;

        private IEnumerable<Cell> WithData => m_cells.Values.Where(c => c.Value != null || c.Formula != null);

        public int MaxRow => m_cells.Count == 0 ? -1 : m_cells.Keys.Max(k => k.Item1);
        public int MaxColumn => m_cells.Count == 0 ? -1 : m_cells.Keys.Max(k => k.Item2);
        public int MaxDataRow => WithData.Select(c => c.Row).DefaultIfEmpty(-1).Max();
        public int MaxDataColumn => WithData.Select(c => c.Column).DefaultIfEmpty(-1).Max();
        public int Count => m_cells.Count;

        public double GetColumnWidth(int column) => m_columnWidths.TryGetValue(column, out var width) ? width : StandardWidth;
        public void SetColumnWidth(int column, double width) => m_columnWidths[column] = width;
        public int GetColumnWidthPixel(int column) => (int)Math.Round(GetColumnWidth(column) * 7 + 5);
        public void SetColumnWidthPixel(int column, int pixels) => SetColumnWidth(column, Math.Max(0, (pixels - 5) / 7.0));
        public void SetColumnWidthInch(int column, double inches) => SetColumnWidthPixel(column, (int)Math.Round(inches * 96));
        public double GetRowHeight(int row) => m_rowHeights.TryGetValue(row, out var height) ? height : StandardHeight;
        public void SetRowHeight(int row, double height) => m_rowHeights[row] = height;
        public int GetRowHeightPixel(int row) => (int)Math.Round(GetRowHeight(row) * PixelsPerPoint);
        public void SetRowHeightPixel(int row, int pixels) => SetRowHeight(row, pixels / PixelsPerPoint);
        public double GetRowHeightInch(int row) => GetRowHeight(row) / 72;
        public void SetRowHeightInch(int row, double inches) => SetRowHeight(row, inches * 72);
        public double GetColumnWidthInch(int column) => GetColumnWidthPixel(column) / 96.0;

        /// <summary>
        /// Only records the area; nothing in this stub reads it, so the cells stay unmerged, unlike
        /// Aspose.Cells.
        /// </summary>
        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns) =>
            m_merged.Add(new CellArea { StartRow = firstRow, StartColumn = firstColumn, EndRow = firstRow + totalRows - 1, EndColumn = firstColumn + totalColumns - 1 });

        public Range CreateRange(int firstRow, int firstColumn, int totalRows, int totalColumns) => new Range(Worksheet, firstRow, firstColumn, totalRows, totalColumns);

        public Range CreateRange(string upperLeftCell, string lowerRightCell)
        {
            CellsHelper.CellNameToIndex(upperLeftCell, out int r1, out int c1);
            CellsHelper.CellNameToIndex(lowerRightCell, out int r2, out int c2);
            return CreateRange(r1, c1, r2 - r1 + 1, c2 - c1 + 1);
        }

        public DataTable ExportDataTableAsString(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
        {
            var table = new DataTable();
            for (int col = 0; col < totalColumns; col++)
            {
                var name = exportColumnName ? Find(firstRow, firstColumn + col)?.StringValue : null;
                table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + (col + 1) : name, typeof(string));
            }
            for (int row = exportColumnName ? 1 : 0; row < totalRows; row++)
                table.Rows.Add(Enumerable.Range(0, totalColumns).Select(col => (object)(Find(firstRow + row, firstColumn + col)?.StringValue ?? string.Empty)).ToArray());
            return table;
        }
    }
}
