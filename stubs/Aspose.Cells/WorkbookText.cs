// Part of the Aspose.Cells stand-in: the text a saved workbook is and that loading reads back.
using System.Linq;
using System.Text;

namespace Aspose.Cells
{
    internal static class WorkbookText
    {
        public static string Write(Workbook workbook)
        {
            var sb = new StringBuilder();
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sb.Length > 0) sb.Append('\f');
                sb.Append(sheet.Name).Append('\n');
                for (int row = 0; row <= sheet.Cells.MaxRow; row++)
                {
                    sb.Append(string.Join("\t", Enumerable.Range(0, sheet.Cells.MaxColumn + 1).Select(col => Escape(sheet.Cells.Find(row, col)?.Text))));
                    sb.Append('\n');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every cell comes back as a string through PutValue, so numbers, dates and formulas that
        /// Write saved load as text, whereas a workbook file saved and loaded by the library keeps
        /// cell types.
        /// </summary>
        public static void Read(Workbook workbook, string text)
        {
            foreach (var part in text.Replace("\r\n", "\n").Split('\f'))
            {
                var lines = part.Split('\n');
                var sheet = workbook.Worksheets.Add(lines[0]);
                for (int row = 1; row < lines.Length; row++)
                {
                    var values = lines[row].Split('\t');
                    for (int col = 0; col < values.Length; col++)
                        if (values[col].Length > 0) sheet.Cells[row - 1, col].PutValue(Unescape(values[col]));
                }
            }
        }

        private static string Escape(string value) => (value ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "");
        private static string Unescape(string value) => value.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
    }
}
