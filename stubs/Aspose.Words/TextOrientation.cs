// Stand-in for Aspose.Words.TextOrientation (paid library, not served).
namespace Aspose.Words
{
    public enum TextOrientation { Horizontal, Downward, Upward, HorizontalRotatedFarEast, VerticalFarEast, VerticalRotatedFarEast }
}
