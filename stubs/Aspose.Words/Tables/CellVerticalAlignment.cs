// Stand-in for Aspose.Words.Tables.CellVerticalAlignment (paid library, not served).
namespace Aspose.Words.Tables
{
    public enum CellVerticalAlignment { Top, Center, Bottom }
}
