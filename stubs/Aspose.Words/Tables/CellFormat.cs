// Stand-in for Aspose.Words.Tables.CellFormat (paid library, not served).
using Aspose.Words.Drawing;

namespace Aspose.Words.Tables
{
    public class CellFormat
    {
        public double Width { get; set; }
        public PreferredWidth PreferredWidth { get; set; } = PreferredWidth.Auto;
        public double LeftPadding { get; set; } = 5.4;
        public double RightPadding { get; set; } = 5.4;
        public double TopPadding { get; set; }
        public double BottomPadding { get; set; }
        public bool WrapText { get; set; } = true;
        public bool FitText { get; set; }
        public CellMerge VerticalMerge { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public TextOrientation Orientation { get; set; }
        public BorderCollection Borders { get; private set; } = new BorderCollection();
        public Shading Shading { get; private set; } = new Shading();


        internal CellFormat Copy()
        {
            var copy = (CellFormat)MemberwiseClone();
            copy.Borders = Borders.Copy();
            copy.Shading = Shading.Copy();
            return copy;
        }

        internal void CopyTo(CellFormat target)
        {
            foreach (var p in typeof(CellFormat).GetProperties())
                if (p.CanWrite && p.SetMethod.IsPublic) p.SetValue(target, p.GetValue(this));
            target.Borders = Borders.Copy();
            target.Shading = Shading.Copy();
        }
    }
}
