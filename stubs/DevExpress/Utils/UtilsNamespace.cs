// Stand-in for the namespace DevExpress.Utils (DevExpress, not served), which 016 imports without using a type of it.
namespace DevExpress.Utils
{
    internal static class UtilsNamespace
    {
    }
}
