// Stand-in for Aspose.Cells.ErrorCheckOptionCollection (paid library, not served).
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class ErrorCheckOptionCollection
    {
        private readonly List<ErrorCheckOption> m_options = new List<ErrorCheckOption>();
        public int Count => m_options.Count;
        public ErrorCheckOption this[int index] => m_options[index];
        public int Add() { m_options.Add(new ErrorCheckOption()); return m_options.Count - 1; }
    }
}
