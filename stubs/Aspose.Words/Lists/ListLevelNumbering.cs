// Stand-in for the namespace Aspose.Words.Lists (paid library, not served), which 013's WordTools imports; no caller
// uses a list type, so it holds only this marker.
namespace Aspose.Words.Lists
{
    internal static class ListLevelNumbering
    {
    }
}
