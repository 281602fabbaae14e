// Stand-in for Aspose.Cells.CellBorderType (paid library, not served).
namespace Aspose.Cells
{
    public enum CellBorderType { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, DashDot, MediumDashDot, DashDotDot, MediumDashDotDot, SlantedDashDot }
}
