// Stand-in for Aspose.Cells.Range (paid library, not served): a block of cells.
namespace Aspose.Cells
{
    public class Range
    {
        internal Range(Worksheet worksheet, int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            Worksheet = worksheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public Worksheet Worksheet { get; }
        public int FirstRow { get; }
        public int FirstColumn { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }
        public string Name { get; set; }

        public Cell this[int rowOffset, int columnOffset] => Worksheet.Cells[FirstRow + rowOffset, FirstColumn + columnOffset];

        public void ApplyStyle(Style style, StyleFlag flag)
        {
            for (int row = 0; row < RowCount; row++)
                for (int col = 0; col < ColumnCount; col++) this[row, col].SetStyle(style, flag);
        }

        // Sets one side of the block's outline: the border of the cells along that side.
        public void SetOutlineBorder(BorderType borderType, CellBorderType lineStyle, System.Drawing.Color color)
        {
            for (int row = 0; row < RowCount; row++)
                for (int col = 0; col < ColumnCount; col++)
                {
                    bool onSide = borderType switch
                    {
                        BorderType.TopBorder => row == 0,
                        BorderType.BottomBorder => row == RowCount - 1,
                        BorderType.LeftBorder => col == 0,
                        BorderType.RightBorder => col == ColumnCount - 1,
                        _ => false
                    };
                    if (!onSide) continue;
                    var cell = this[row, col];
                    var style = cell.GetStyle();
                    style.Borders[borderType].LineStyle = lineStyle;
                    style.Borders[borderType].Color = color;
                    cell.SetStyle(style);
                }
        }

        // Copies values, formulas and styles of the source block into this one.
        public void Copy(Range range)
        {
            for (int row = 0; row < range.RowCount && row < RowCount; row++)
                for (int col = 0; col < range.ColumnCount && col < ColumnCount; col++)
                {
                    var source = range.Worksheet.Cells.Find(range.FirstRow + row, range.FirstColumn + col);
                    if (source == null) continue;
                    var target = this[row, col];
                    target.PutValue(source.Value);
                    target.Formula = source.Formula;
                    target.SetStyle(source.GetStyle());
                }
        }
    }
}
