// Stand-in for Aspose.Words.Drawing.HorizontalAlignment (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum HorizontalAlignment { None, Left, Center, Right, Inside, Outside }
}
