// Stand-in for Aspose.Cells.ErrorCheckType (paid library, not served).
namespace Aspose.Cells
{
    public enum ErrorCheckType { CalculatedColumn, EmptyCellRef, InconsistFormula, InconsistRange, NumberAsText, TableDataValidation, TextDate, UnproctedFormula }
}
