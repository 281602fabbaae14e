// Stand-in for the namespace DevExpress.Utils.Extensions (DevExpress, not served), which 011 imports without using a
// member of it (the ForEach calls of 016 and 002 bind to Jalbeno.Framework.Extensions).
namespace DevExpress.Utils.Extensions
{
    internal static class UtilsExtensionsNamespace
    {
    }
}
