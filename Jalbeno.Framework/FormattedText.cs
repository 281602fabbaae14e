using System.Drawing;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A piece of text with its own font style and colour.
    /// </summary>
    public class FormattedText
    {
        public FormattedText(string text, FontStyle fontStyle, Color color)
        {
            Text = text;
            FontStyle = fontStyle;
            Color = color;
        }

        public string Text { get; }
        public FontStyle FontStyle { get; }
        public Color Color { get; }
    }
}
