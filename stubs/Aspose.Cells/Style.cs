// Stand-in for Aspose.Cells.Style (paid library, not served): a cell's formatting.
using System.Drawing;

namespace Aspose.Cells
{
    public class Style
    {
        public Font Font { get; private set; } = new Font();
        public BorderCollection Borders { get; private set; } = new BorderCollection();
        public TextAlignmentType HorizontalAlignment { get; set; } = TextAlignmentType.General;
        public TextAlignmentType VerticalAlignment { get; set; } = TextAlignmentType.Bottom;
        public int RotationAngle { get; set; }
        public bool IsTextWrapped { get; set; }
        public bool ShrinkToFit { get; set; }
        public string Custom { get; set; }
        public int Number { get; set; }
        public BackgroundType Pattern { get; set; }
        public Color ForegroundColor { get; set; } = Color.Empty;
        public Color BackgroundColor { get; set; } = Color.Empty;

        public void Copy(Style style)
        {
            var copy = style.Clone();
            foreach (var p in typeof(Style).GetProperties()) p.SetValue(this, p.GetValue(copy));
        }

        internal Style Clone()
        {
            var copy = (Style)MemberwiseClone();
            copy.Font = (Font)Font.Clone();
            copy.Borders = Borders.Clone();
            return copy;
        }
    }
}
