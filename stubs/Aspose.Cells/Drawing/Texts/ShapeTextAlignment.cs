// Stand-in for Aspose.Cells.Drawing.Texts.ShapeTextAlignment (paid library, not served): a shape's inner margins.
namespace Aspose.Cells.Drawing.Texts
{
    public class ShapeTextAlignment
    {
        public double TopMarginPt { get; set; } = 3.6;
        public double BottomMarginPt { get; set; } = 3.6;
        public double LeftMarginPt { get; set; } = 7.2;
        public double RightMarginPt { get; set; } = 7.2;
    }
}
