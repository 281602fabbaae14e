// Stand-in for Aspose.Words.Tables.RowCollection (paid library, not served): a live view of the rows under a node.
namespace Aspose.Words.Tables
{
    public class RowCollection : NodeCollection
    {
        internal RowCollection(CompositeNode c) : base(c, NodeType.Row, false) { }
        public new Row this[int index] => (Row)base[index];
        public new System.Collections.Generic.IEnumerator<Row> GetEnumerator() => System.Linq.Enumerable.Cast<Row>(ToArray()).GetEnumerator();
    }
}
