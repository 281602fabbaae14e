/*
 * Holds the string keys of the two main window regions, document and dock.
 */
namespace Jalbeno.Core
{
    public static class MainRegionNames
    {
        public static string DocumentRegion = "DocumentRegion";
        public static string DockRegion = "DockRegion";
    }
}
