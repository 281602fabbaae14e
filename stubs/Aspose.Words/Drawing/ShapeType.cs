// Stand-in for Aspose.Words.Drawing.ShapeType (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum ShapeType { NonPrimitive = 0, Rectangle = 1, Line = 20, Image = 75, TextBox = 202 }
}
