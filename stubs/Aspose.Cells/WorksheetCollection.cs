// Stand-in for Aspose.Cells.WorksheetCollection (paid library, not served).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class WorksheetCollection : IEnumerable
    {
        private readonly List<Worksheet> m_sheets = new List<Worksheet>();
        private readonly Workbook m_workbook;

        internal WorksheetCollection(Workbook workbook) { m_workbook = workbook; }

        public int Count => m_sheets.Count;
        public Worksheet this[int index] => index >= 0 && index < m_sheets.Count ? m_sheets[index] : null;
        public Worksheet this[string sheetName] => m_sheets.FirstOrDefault(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));
        public NameCollection Names { get; } = new NameCollection();

        public int Add() { Add("Sheet" + (m_sheets.Count + 1)); return m_sheets.Count - 1; }

        /// <summary>
        /// Adds a sheet even when its name is already in use, unlike Aspose.Cells, which refuses a
        /// duplicate sheet name.
        /// </summary>
        public Worksheet Add(string sheetName)
        {
            var sheet = new Worksheet(m_workbook, sheetName);
            m_sheets.Add(sheet);
            return sheet;
        }

        public int IndexOf(Worksheet sheet) => m_sheets.IndexOf(sheet);
        public void RemoveAt(int index) => m_sheets.RemoveAt(index);
        public void RemoveAt(string name) => m_sheets.Remove(this[name]);
        public void Clear() => m_sheets.Clear();

        public IEnumerator GetEnumerator() => m_sheets.ToList().GetEnumerator();
    }
}
