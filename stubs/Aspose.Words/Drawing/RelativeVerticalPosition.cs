// Stand-in for Aspose.Words.Drawing.RelativeVerticalPosition (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum RelativeVerticalPosition { Margin, Page, Paragraph, Line, TopMargin, BottomMargin }
}
