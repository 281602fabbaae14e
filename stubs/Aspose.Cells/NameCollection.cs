// Stand-in for Aspose.Cells.NameCollection (paid library, not served). A workbook saved as text keeps no names.
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class NameCollection : IEnumerable
    {
        private readonly List<Name> m_names = new List<Name>();
        public int Count => m_names.Count;
        public Name this[int index] => m_names[index];
        public IEnumerator GetEnumerator() => m_names.GetEnumerator();
    }
}
