// Stand-in for DevExpress.XtraPrinting.BarCode.Code128Charset (DevExpress, not served): the character set of a Code 128
// bar code, handed to the bar code generator by name.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum Code128Charset { CharsetAuto, CharsetA, CharsetB, CharsetC }
}
