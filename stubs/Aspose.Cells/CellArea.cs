// Stand-in for Aspose.Cells.CellArea (paid library, not served).
namespace Aspose.Cells
{
    public struct CellArea
    {
        public int StartRow;
        public int StartColumn;
        public int EndRow;
        public int EndColumn;
    }
}
