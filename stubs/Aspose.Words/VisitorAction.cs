// Stand-in for Aspose.Words.VisitorAction (paid library, not served).
namespace Aspose.Words
{
    public enum VisitorAction { Continue, SkipThisNode, Stop }
}
