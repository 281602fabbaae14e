// Stand-in for the namespace DevExpress.Data.Filtering.Helpers (DevExpress, not served), which 016 imports without
// using a type of it.
namespace DevExpress.Data.Filtering.Helpers
{
    internal static class FilteringHelpersNamespace
    {
    }
}
