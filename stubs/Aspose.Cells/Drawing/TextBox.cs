// Stand-in for Aspose.Cells.Drawing.TextBox (paid library, not served): a text box placed at a cell.
namespace Aspose.Cells.Drawing
{
    public class TextBox
    {
        internal TextBox(int row, int column, int height, int width) { UpperLeftRow = row; UpperLeftColumn = column; Height = height; Width = width; }
        public int UpperLeftRow { get; }
        public int UpperLeftColumn { get; }
        public string Text { get; set; }
        public Font Font { get; } = new Font();
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public TextAlignmentType TextHorizontalAlignment { get; set; }
        public Texts.TextBody TextBody { get; } = new Texts.TextBody();
        /// <summary>
        /// The setting is made apart from the box and never reaches its text, unlike Aspose.Cells.
        /// </summary>
        public FontSetting Characters(int startIndex, int length) => new FontSetting(startIndex, length);
        public int Top { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double TopCM { get => Top * 2.54 / 96; set => Top = (int)System.Math.Round(value * 96 / 2.54); }
        public double LeftCM { get => Left * 2.54 / 96; set => Left = (int)System.Math.Round(value * 96 / 2.54); }
        public double WidthCM { get => Width * 2.54 / 96; set => Width = (int)System.Math.Round(value * 96 / 2.54); }
        public double HeightCM { get => Height * 2.54 / 96; set => Height = (int)System.Math.Round(value * 96 / 2.54); }
    }
}
