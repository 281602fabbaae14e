// Stand-in for Aspose.Cells.WorkbookDesigner (paid library, not served): smart markers are cells whose text starts
// with "&="; Process puts the value set for a marker ("&=$Name" is set as "Name") into its cells.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class WorkbookDesigner
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public WorkbookDesigner() : this(new Workbook()) { }
        public WorkbookDesigner(Workbook workbook) { Workbook = workbook; }

        public Workbook Workbook { get; set; }

        private IEnumerable<Cell> MarkerCells() =>
            Workbook.Worksheets.Cast<Worksheet>().SelectMany(s => Enumerable.Range(0, s.Cells.MaxRow + 1)
                .SelectMany(r => Enumerable.Range(0, s.Cells.MaxColumn + 1).Select(c => s.Cells.Find(r, c))))
                .Where(c => c?.Value is string text && text.StartsWith("&="));

        public string[] GetSmartMarkers() => MarkerCells().Select(c => (string)c.Value).Distinct().ToArray();

        public void SetDataSource(string dataSourceName, object dataSource) => m_values[dataSourceName] = dataSource;

        public void Process() => Process(false);

        public void Process(bool isPreserved)
        {
            foreach (var cell in MarkerCells().ToList())
            {
                var name = ((string)cell.Value).Substring(2).TrimStart('$');
                if (m_values.TryGetValue(name, out var value)) cell.PutValue(value);
                else if (!isPreserved) cell.PutValue(null);
            }
        }
    }
}
