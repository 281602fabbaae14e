// Stand-in for Aspose.Cells.Cell (paid library, not served): a value, a formula and a style.
using System;
using System.Globalization;

namespace Aspose.Cells
{
    public class Cell
    {
        private Style m_style;

        internal Cell(Worksheet worksheet, int row, int column)
        {
            Worksheet = worksheet;
            Row = row;
            Column = column;
        }

        public Worksheet Worksheet { get; }
        public int Row { get; }
        public int Column { get; }
        public string Name => CellsHelper.CellIndexToName(Row, Column);
        public object Value { get; private set; }
        public string Formula { get; set; }
        /// <summary>
        /// Shares Formula's text unconverted, unlike Aspose.Cells, which reads and writes R1C1
        /// notation.
        /// </summary>
        public string R1C1Formula { get => Formula; set => Formula = value; }
        public string StringValue => Convert.ToString(Value, CultureInfo.CurrentCulture) ?? string.Empty;
        public CellValueType Type => Value switch
        {
            null => CellValueType.IsNull,
            string _ => CellValueType.IsString,
            bool _ => CellValueType.IsBool,
            DateTime _ => CellValueType.IsDateTime,
            _ => CellValueType.IsNumeric
        };

        // What a save writes for the cell: its formula, or its value.
        internal string Text => Formula ?? StringValue;

        public void PutValue(object value) => Value = value;
        public void PutValue(string value, bool isConverted)
        {
            if (isConverted && double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out var number)) Value = number;
            else Value = value;
        }

        public FontSetting Characters(int startIndex, int length) => new FontSetting(startIndex, length);

        public Style GetStyle() => (m_style ?? (m_style = new Style())).Clone();
        public void SetStyle(Style style) => m_style = style.Clone();
        /// <summary>
        /// The flag is ignored and the whole style applied, unlike Aspose.Cells, which applies only
        /// the flagged properties.
        /// </summary>
        public void SetStyle(Style style, StyleFlag flag) => SetStyle(style);
    }
}
