// Stand-in for Aspose.Words.INodeChangingCallback (paid library, not served): told of every node inserted into or
// removed from a document.
namespace Aspose.Words
{
    public interface INodeChangingCallback
    {
        void NodeInserting(NodeChangingArgs args);
        void NodeInserted(NodeChangingArgs args);
        void NodeRemoving(NodeChangingArgs args);
        void NodeRemoved(NodeChangingArgs args);
    }
}
