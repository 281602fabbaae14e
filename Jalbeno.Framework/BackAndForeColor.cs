using System.Drawing;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A background and a text colour; empty when neither is set.
    /// </summary>
    public class BackAndForeColor
    {
        public BackAndForeColor()
        {
        }

        public BackAndForeColor(Color backColor, Color foreColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }

        public bool IsEmpty => BackColor.IsEmpty && ForeColor.IsEmpty;
    }
}
