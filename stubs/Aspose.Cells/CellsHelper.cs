// Stand-in for Aspose.Cells.CellsHelper (paid library, not served): A1 cell names.
using System;

namespace Aspose.Cells
{
    public static class CellsHelper
    {
        public static string ColumnIndexToName(int column)
        {
            var name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        public static string RowIndexToName(int row) => (row + 1).ToString();

        public static string CellIndexToName(int row, int column) => ColumnIndexToName(column) + RowIndexToName(row);

        public static int ColumnNameToIndex(string columnName)
        {
            int column = 0;
            foreach (char c in columnName.ToUpperInvariant()) column = column * 26 + (c - 'A' + 1);
            return column - 1;
        }

        public static void CellNameToIndex(string cellName, out int row, out int column)
        {
            int i = 0;
            while (i < cellName.Length && char.IsLetter(cellName[i])) i++;
            if (i == 0 || i == cellName.Length) throw new ArgumentException($"'{cellName}' is not a cell name.", nameof(cellName));
            column = ColumnNameToIndex(cellName.Substring(0, i));
            row = int.Parse(cellName.Substring(i)) - 1;
        }
    }
}
