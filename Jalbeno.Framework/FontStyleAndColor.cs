using System.Drawing;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Font style with text and background colour of a caption.
    /// </summary>
    public class FontStyleAndColor
    {
        public FontStyleAndColor(FontStyle fontStyle, Color foreColor, Color backColor)
        {
            FontStyle = fontStyle;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public FontStyle FontStyle { get; }
        public Color ForeColor { get; }
        public Color BackColor { get; }
    }
}
