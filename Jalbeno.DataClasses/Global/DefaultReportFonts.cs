using System.Drawing;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The fonts of printed reports, after TsFormat's defaults (Arial 10 pt text, 12 pt bold headings, 9 pt tables).
    /// Each read gives a new font.
    /// </summary>
    public static class DefaultReportFonts
    {
        public static Font DefaultHeaderFont => new Font("Arial", 12f, FontStyle.Bold);

        public static Font DefaultBoldFont => new Font("Arial", 10f, FontStyle.Bold);

        public static Font DefaultTableFont => new Font("Arial", 9f);

        public static Font DefaultTableHeaderFont => new Font("Arial", 9f, FontStyle.Bold);
    }
}
