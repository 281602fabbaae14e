// Stand-in for Aspose.Words.LineStyle (paid library, not served).
namespace Aspose.Words
{
    public enum LineStyle { None, Single, Thick, Double, Hairline, Dot, DashLargeGap, DotDash, DotDotDash, Triple }
}
