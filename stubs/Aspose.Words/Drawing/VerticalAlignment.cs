// Stand-in for Aspose.Words.Drawing.VerticalAlignment (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum VerticalAlignment { None, Top, Center, Bottom, Inside, Outside }
}
