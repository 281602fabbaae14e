// Stand-in for Aspose.Words.Fields.FieldCollection (paid library, not served): the fields under a node.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words.Fields
{
    public class FieldCollection : IEnumerable<Field>
    {
        private readonly List<Field> m_fields;

        internal FieldCollection(Node node)
        {
            m_fields = node is CompositeNode c
                ? c.GetChildNodes(NodeType.FieldStart, true).Cast<FieldStart>().Select(s => new Field(s)).ToList()
                : new List<Field>();
        }

        public int Count => m_fields.Count;
        public Field this[int index] => m_fields[index];
        /// <summary>
        /// Count stays unchanged here; Aspose.Words also empties the collection.
        /// </summary>
        public void Clear() { foreach (var f in m_fields) f.Remove(); }
        public IEnumerator<Field> GetEnumerator() => m_fields.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
