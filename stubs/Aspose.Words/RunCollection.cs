// Stand-in for Aspose.Words.RunCollection (paid library, not served): a live view of the runs under a node.
namespace Aspose.Words
{
    public class RunCollection : NodeCollection
    {
        internal RunCollection(CompositeNode c) : base(c, NodeType.Run, false) { }
        public new Run this[int index] => (Run)base[index];
        public new System.Collections.Generic.IEnumerator<Run> GetEnumerator() => System.Linq.Enumerable.Cast<Run>(ToArray()).GetEnumerator();
    }
}
