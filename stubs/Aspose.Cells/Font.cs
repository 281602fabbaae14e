// Stand-in for Aspose.Cells.Font (paid library, not served).
using System.Drawing;

namespace Aspose.Cells
{
    public class Font
    {
        public string Name { get; set; } = "Arial";
        public double DoubleSize { get; set; } = 10;
        public int Size { get => (int)DoubleSize; set => DoubleSize = value; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsStrikeout { get; set; }
        public FontUnderlineType Underline { get; set; }
        public Color Color { get; set; } = Color.Black;
        internal object Clone() => MemberwiseClone();
    }
}
