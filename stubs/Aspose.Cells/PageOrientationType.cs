// Stand-in for Aspose.Cells.PageOrientationType (paid library, not served).
namespace Aspose.Cells
{
    public enum PageOrientationType { Landscape, Portrait }
}
