// Stand-in for Aspose.Cells.CalculationOptions (paid library, not served).
namespace Aspose.Cells
{
    public class CalculationOptions
    {
    }
}
