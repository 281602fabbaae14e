// Stand-in for Aspose.Cells.PaperSizeType (paid library, not served).
namespace Aspose.Cells
{
    public enum PaperSizeType { PaperLetter = 1, PaperLegal = 5, PaperExecutive = 7, PaperA3 = 8, PaperA4 = 9, PaperA5 = 11, PaperB4 = 12, PaperB5 = 13 }
}
