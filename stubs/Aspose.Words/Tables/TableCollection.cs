// Stand-in for Aspose.Words.Tables.TableCollection (paid library, not served): a live view of the tables under a node.
namespace Aspose.Words.Tables
{
    public class TableCollection : NodeCollection
    {
        internal TableCollection(CompositeNode c) : base(c, NodeType.Table, false) { }
        public new Table this[int index] => (Table)base[index];
        public new System.Collections.Generic.IEnumerator<Table> GetEnumerator() => System.Linq.Enumerable.Cast<Table>(ToArray()).GetEnumerator();
    }
}
