// Stand-in for Aspose.Words.Drawing.RelativeHorizontalPosition (paid library, not served).
namespace Aspose.Words.Drawing
{
    public enum RelativeHorizontalPosition { Margin, Page, Column, Character, LeftMargin, RightMargin }
}
