// Stand-in for Aspose.Words.BorderType (paid library, not served).
namespace Aspose.Words
{
    public enum BorderType { None, Bottom, Left, Right, Top, Horizontal, Vertical, DiagonalDown, DiagonalUp }
}
