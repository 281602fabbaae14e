// Stand-in for Aspose.Cells.BorderType (paid library, not served).
namespace Aspose.Cells
{
    public enum BorderType { TopBorder, BottomBorder, LeftBorder, RightBorder, DiagonalDown, DiagonalUp, Horizontal, Vertical }
}
