// Stand-in for Aspose.Words.Tables.RowFormat (paid library, not served).
namespace Aspose.Words.Tables
{
    public class RowFormat
    {
        public double Height { get; set; }
        public HeightRule HeightRule { get; set; }
        public bool HeadingFormat { get; set; }
        public bool AllowBreakAcrossPages { get; set; } = true;
        public BorderCollection Borders { get; private set; } = new BorderCollection();


        internal RowFormat Copy()
        {
            var copy = (RowFormat)MemberwiseClone();
            copy.Borders = Borders.Copy();
            return copy;
        }
    }
}
