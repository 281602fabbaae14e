// Stand-in for Aspose.Words.Drawing.WrapType (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum WrapType { None, Inline, TopBottom, Square, Tight, Through }
}
