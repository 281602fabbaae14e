// Stand-in for Aspose.Cells.CellValueType (paid library, not served).
namespace Aspose.Cells
{
    public enum CellValueType { IsBool, IsDateTime, IsError, IsNull, IsNumeric, IsString, IsUnknown }
}
