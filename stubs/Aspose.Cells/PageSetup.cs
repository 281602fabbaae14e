// Stand-in for Aspose.Cells.PageSetup (paid library, not served): print settings of a sheet.
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class PageSetup
    {
        private readonly Dictionary<int, string> m_headers = new Dictionary<int, string>();
        private readonly Dictionary<int, string> m_footers = new Dictionary<int, string>();

        public string PrintArea { get; set; }
        public string PrintTitleColumns { get; set; }
        public string PrintTitleRows { get; set; }
        public PaperSizeType PaperSize { get; set; } = PaperSizeType.PaperA4;
        public PageOrientationType Orientation { get; set; } = PageOrientationType.Portrait;
        public int FitToPagesWide { get; set; } = 1;
        public int FitToPagesTall { get; set; } = 1;
        public int Zoom { get; set; } = 100;
        public double TopMargin { get; set; } = 2.5;
        public double BottomMargin { get; set; } = 2.5;
        public double LeftMargin { get; set; } = 1.8;
        public double RightMargin { get; set; } = 1.8;

        public void SetHeader(int section, string headerScript) => m_headers[section] = headerScript;
        public void SetFooter(int section, string footerScript) => m_footers[section] = footerScript;
    }
}
