// Stand-in for Aspose.Cells.Drawing.FillFormat (paid library, not served).
namespace Aspose.Cells.Drawing
{
    public class FillFormat
    {
        public FillType FillType { get; set; } = FillType.Automatic;
        public SolidFill SolidFill { get; } = new SolidFill();
    }
}
