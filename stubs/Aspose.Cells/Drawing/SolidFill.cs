// Stand-in for Aspose.Cells.Drawing.SolidFill (paid library, not served).
namespace Aspose.Cells.Drawing
{
    public class SolidFill
    {
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
    }
}
