// Stand-in for Aspose.Words.PageSetup (paid library, not served): a section's page size, margins and columns, in points.
namespace Aspose.Words
{
    public class PageSetup
    {
        private Orientation m_orientation;
        public double PageWidth { get; set; } = 595.3;
        public double PageHeight { get; set; } = 841.9;
        public double TopMargin { get; set; } = 72;
        public double BottomMargin { get; set; } = 72;
        public double LeftMargin { get; set; } = 72;
        public double RightMargin { get; set; } = 72;
        public SectionStart SectionStart { get; set; } = SectionStart.NewPage;
        public TextColumnCollection TextColumns { get; private set; } = new TextColumnCollection();

        // Changing the orientation swaps width and height, as a page turned on its side.
        public Orientation Orientation
        {
            get => m_orientation;
            set
            {
                if (value != m_orientation && (value == Orientation.Landscape) == (PageWidth < PageHeight))
                    (PageWidth, PageHeight) = (PageHeight, PageWidth);
                m_orientation = value;
            }
        }

        internal PageSetup Copy()
        {
            var copy = (PageSetup)MemberwiseClone();
            copy.TextColumns = new TextColumnCollection();
            copy.TextColumns.SetCount(TextColumns.Count);
            return copy;
        }
    }
}
