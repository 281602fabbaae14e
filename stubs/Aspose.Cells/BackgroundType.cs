// Stand-in for Aspose.Cells.BackgroundType (paid library, not served).
namespace Aspose.Cells
{
    public enum BackgroundType { None, Solid, Gray50, Gray75, Gray25, HorizontalStripe, VerticalStripe, ReverseDiagonalStripe, DiagonalStripe, ThinHorizontalStripe, ThinVerticalStripe, ThinReverseDiagonalStripe, ThinDiagonalStripe }
}
