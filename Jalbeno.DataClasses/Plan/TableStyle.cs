using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The borders and cell margins of a plan's tables (margins of -1 leave the document's default).</summary>
    public class TableStyle
    {
        public TsBorder.TsBorderStyle TableBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double TableBorderWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle CellBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double CellBorderWidth { get; set; } = TsBorder.DefaultWidth;
        public TsPageMargins CellMargins { get; set; } = new TsPageMargins { Top = -1, Bottom = -1, Left = -1, Right = -1 };
    }
}
