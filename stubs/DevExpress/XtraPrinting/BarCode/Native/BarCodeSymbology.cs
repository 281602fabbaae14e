// Stand-in for DevExpress.XtraPrinting.BarCode.Native.BarCodeSymbology (DevExpress, not served): the kinds of bar code a
// converter field can ask for, parsed from the field's "symbology" parameter.
namespace DevExpress.XtraPrinting.BarCode.Native
{
    public enum BarCodeSymbology
    {
        Codabar, Industrial2of5, Interleaved2of5, Code39, Code39Extended, Code93, Code93Extended, Code128, Code11, CodeMSI,
        PostNet, EAN13, UPCA, EAN8, EAN128, UPCE0, UPCE1, Matrix2of5, PDF417, DataMatrix, QRCode, ITF14, GS1DataMatrix, GS1QRCode
    }
}
