// Stand-in for Aspose.Cells.Comment (paid library, not served): a note on a cell.
namespace Aspose.Cells
{
    public class Comment
    {
        internal Comment(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
        public string Note { get; set; }
        public bool AutoSize { get; set; }
        public double HeightCM { get; set; } = 2;
        public double WidthCM { get; set; } = 4;
    }
}
