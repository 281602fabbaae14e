using System.Drawing;

namespace Jalbeno.Framework
{
    public static class FontExtensions
    {
        /// <summary>The font with the given styles switched on as well.</summary>
        public static Font AddStyle(this Font font, FontStyle style) => font == null ? null : new Font(font, font.Style | style);
    }
}
