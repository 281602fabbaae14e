// Stand-in for Aspose.Cells.FontUnderlineType (paid library, not served).
namespace Aspose.Cells
{
    public enum FontUnderlineType { None, Single, Double, Accounting, DoubleAccounting }
}
