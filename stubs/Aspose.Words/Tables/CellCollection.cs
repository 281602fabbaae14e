// Stand-in for Aspose.Words.Tables.CellCollection (paid library, not served): a live view of the cells under a node.
namespace Aspose.Words.Tables
{
    public class CellCollection : NodeCollection
    {
        internal CellCollection(CompositeNode c) : base(c, NodeType.Cell, false) { }
        public new Cell this[int index] => (Cell)base[index];
        public new System.Collections.Generic.IEnumerator<Cell> GetEnumerator() => System.Linq.Enumerable.Cast<Cell>(ToArray()).GetEnumerator();
    }
}
