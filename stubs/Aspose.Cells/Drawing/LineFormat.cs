// Stand-in for Aspose.Cells.Drawing.LineFormat (paid library, not served).
namespace Aspose.Cells.Drawing
{
    public class LineFormat
    {
        public FillType FillType { get; set; } = FillType.Automatic;
    }
}
