// Stand-in for Aspose.Words.Tables.CellMerge (paid library, not served).
namespace Aspose.Words.Tables
{
    public enum CellMerge { None, First, Previous }
}
