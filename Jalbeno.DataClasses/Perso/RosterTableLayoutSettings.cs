/*
 * Holds the style and width of each kind of line in a printed roster table, as pairs of style and
 * width properties; every line starts as a single border of the framework's default width.
 */
using Jalbeno.Framework.Document;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The lines of a printed roster table: its cells, the borders between days, of the activity and stage rows and around the table.</summary>
    public class RosterTableLayoutSettings
    {
        public TsBorder.TsBorderStyle CellBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double CellBorderWidth { get; set; } = TsBorder.DefaultWidth;
        /// <summary>
        /// The day borders come as a horizontal and a vertical pair, each with its own style and
        /// width.
        /// </summary>
        public TsBorder.TsBorderStyle HorizontalDayBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double HorizontalDayBorderWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle VerticalDayBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double VerticalDayBorderWidth { get; set; } = TsBorder.DefaultWidth;
        /// <summary>
        /// The activity and stage dividers follow the same style-and-width pattern.
        /// </summary>
        public TsBorder.TsBorderStyle ActivityDeviderBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double ActivityDeviderWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle StagesDeviderBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double StagesDeviderWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle TableBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double TableBorderWidth { get; set; } = TsBorder.DefaultWidth;
    }
}
