/*
 * Wraps a field start whose type WordField.GetField maps to no specific subclass.
 */
using Aspose.Words.Fields;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    public class UnhandledWordField : WordField
    {
        private UnhandledWordField(){}

        public UnhandledWordField(FieldStart startNode)
        {
            m_startNode = startNode;
        }
    }
}
