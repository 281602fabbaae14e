// Stand-in for Aspose.Cells.TextAlignmentType (paid library, not served).
namespace Aspose.Cells
{
    public enum TextAlignmentType { General, Left, Center, Right, Top, Bottom, Justify, Fill, Distributed, CenterAcross }
}
