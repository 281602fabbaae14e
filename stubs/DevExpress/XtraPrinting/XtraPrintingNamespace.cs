// Stand-in for the namespace DevExpress.XtraPrinting (DevExpress, not served), which 007 and 016 import without using a
// type of it.
namespace DevExpress.XtraPrinting
{
    internal static class XtraPrintingNamespace
    {
    }
}
