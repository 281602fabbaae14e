// Stand-in for Aspose.Cells.SaveFormat (paid library, not served). A saved workbook is its text whatever the format.
namespace Aspose.Cells
{
    public enum SaveFormat { Auto, CSV, Xlsx, Xlsm, Xltx, Xltm, Xlsb, Excel97To2003, TabDelimited, Html, Pdf, Xps, Ods }
}
