using System.Drawing;

namespace Jalbeno
{
    /// <summary>
    /// Colour helpers. In the namespace Jalbeno so that every part sees them: their callers name no single namespace.
    /// </summary>
    public static class ColorExtensions
    {
        /// <summary>Equal in alpha, red, green and blue, whatever the colours' names (Color.Equals also compares names).</summary>
        public static bool ARGBEquals(this Color color, Color other) => color.ToArgb() == other.ToArgb();

        /// <summary>No colour: Color.Empty or a fully transparent colour (as an unset ARGB value of 0 reads back).</summary>
        public static bool IsEmptyColor(this Color color) => color.IsEmpty || color.A == 0;

        /// <summary>The colour as six hex digits RRGGBB (no alpha, no "#").</summary>
        public static string GetHexValue(this Color color) => $"{color.R:X2}{color.G:X2}{color.B:X2}";
    }
}
