// Stand-in for Aspose.Words.Range (paid library, not served): the text of a node.
namespace Aspose.Words
{
    public class Range
    {
        private readonly Node m_node;
        internal Range(Node node) { m_node = node; }
        public string Text => m_node.GetText();
        public Fields.FieldCollection Fields => new Fields.FieldCollection(m_node);

        public void UpdateFields() { foreach (var field in Fields) field.Update(); }
    }
}
