// Stand-in for Aspose.Cells.FileFormatType (paid library, not served).
namespace Aspose.Cells
{
    public enum FileFormatType { Unknown, CSV, Xlsx, Xlsm, Xltx, Xltm, Xlsb, Excel97To2003, TabDelimited, Html, Pdf, Xps, Ods }
}
