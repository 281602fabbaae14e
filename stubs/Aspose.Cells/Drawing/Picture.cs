// Stand-in for Aspose.Cells.Drawing.Picture (paid library, not served): an image placed at a cell.
namespace Aspose.Cells.Drawing
{
    public class Picture
    {
        internal Picture(int row, int column, byte[] data) { UpperLeftRow = row; UpperLeftColumn = column; Data = data; }
        public int UpperLeftRow { get; }
        public int UpperLeftColumn { get; }
        public byte[] Data { get; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double WidthPt { get => Width * 72.0 / 96; set => Width = (int)System.Math.Round(value * 96 / 72); }
        public double HeightPt { get => Height * 72.0 / 96; set => Height = (int)System.Math.Round(value * 96 / 72); }
    }
}
