using System.Drawing;

namespace Jalbeno.Framework.Conditions
{
    /// <summary>
    /// Font and colours a text is written with after the conditions have been applied; a colour left null is not set.
    /// </summary>
    public class FontFormat
    {
        public FontInfo Font { get; set; }
        public Color? BackColor { get; set; }
        public Color? ForeColor { get; set; }
    }
}
