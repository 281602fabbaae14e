using System.Drawing;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A color as it is stored in settings: its ARGB value (the default, 0, is an empty color).</summary>
    public struct SerializableColor
    {
        public SerializableColor(Color color) { ARGB = color.ToArgb(); }

        public int ARGB { get; set; }

        public Color ToColor() => Color.FromArgb(ARGB);

        /// <summary>Whether the color has the same ARGB value (names are not compared).</summary>
        public bool ARGBEquals(Color color) => ARGB == color.ToArgb();
    }
}
