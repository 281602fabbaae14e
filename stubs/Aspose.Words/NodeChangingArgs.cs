// Stand-in for Aspose.Words.NodeChangingArgs (paid library, not served).
namespace Aspose.Words
{
    public class NodeChangingArgs
    {
        internal NodeChangingArgs(Node node, NodeChangingAction action)
        {
            Node = node;
            Action = action;
        }

        public Node Node { get; }
        public NodeChangingAction Action { get; }
    }
}
