// Stand-in for Aspose.Cells.Drawing.Texts.TextBody (paid library, not served).
namespace Aspose.Cells.Drawing.Texts
{
    public class TextBody
    {
        public ShapeTextAlignment TextAlignment { get; } = new ShapeTextAlignment();
    }
}
