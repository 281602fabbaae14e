// Stand-in for Aspose.Words.Border (paid library, not served).
using System.Drawing;

namespace Aspose.Words
{
    public class Border
    {
        public LineStyle LineStyle { get; set; }
        public double LineWidth { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public bool Shadow { get; set; }
        public bool IsVisible => LineStyle != LineStyle.None;
        internal Border Copy() => (Border)MemberwiseClone();
    }
}
