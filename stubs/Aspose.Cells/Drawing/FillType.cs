// Stand-in for Aspose.Cells.Drawing.FillType (paid library, not served).
namespace Aspose.Cells.Drawing
{
    public enum FillType { Automatic, None, Solid, Gradient, Texture, Pattern }
}
