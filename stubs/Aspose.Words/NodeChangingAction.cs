// Stand-in for Aspose.Words.NodeChangingAction (paid library, not served).
namespace Aspose.Words
{
    public enum NodeChangingAction { Insert, Remove }
}
