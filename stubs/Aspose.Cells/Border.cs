// Stand-in for Aspose.Cells.Border (paid library, not served).
using System.Drawing;

namespace Aspose.Cells
{
    public class Border
    {
        public CellBorderType LineStyle { get; set; }
        public Color Color { get; set; } = Color.Black;
        internal Border Clone() => (Border)MemberwiseClone();
    }
}
