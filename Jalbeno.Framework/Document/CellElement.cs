using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A cell: a value (shown as Text, through FormatString when set) or child elements. A cell
    /// spanning columns or rows stands in every slot it covers; its Row is the first row.
    /// </summary>
    public class CellElement : ElementBase
    {
        private int m_colSpan = 1;
        private int m_rowSpan = 1;

        public CellElement(RowElement row, int colIndex) : base(row?.Doc)
        {
            Row = row;
            ColIndex = colIndex;
            Tabstops = new List<Tabstop>();
            IsTextWrapped = true;
        }

        public RowElement Row { get; }

        public int ColIndex { get; }

        public ColElement Col => Row.Table.Cols[ColIndex];

        public object Value { get; set; }

        /// <summary>The type of the value; string when there is none.</summary>
        public Type Type => Value?.GetType() ?? typeof(string);

        private string m_formatString;

        /// <summary>The .NET format of the value, e.g. "0.00"; the column's when the cell has none.</summary>
        public string FormatString
        {
            get => m_formatString ?? (ColIndex < Row.Table.Cols.Count ? Col.FormatString : null);
            set => m_formatString = value;
        }

        public override string Text
        {
            get
            {
                if (Value == null) return string.Empty;
                if (!string.IsNullOrEmpty(FormatString) && Value is IFormattable formattable)
                    return formattable.ToString(FormatString, CultureInfo.CurrentCulture);
                return Convert.ToString(Value, CultureInfo.CurrentCulture);
            }
            set => Value = value;
        }

        /// <summary>An Excel formula (R1C1 references relative to the table).</summary>
        public string Formula { get; set; }

        public string CommentText { get; set; }

        /// <summary>Text rotation in degrees; positive upwards.</summary>
        public int TextAngle { get; set; }

        public bool IsTextWrapped { get; set; }

        public Patterns Pattern { get; set; }

        public List<Tabstop> Tabstops { get; }

        /// <summary>The width of the columns the cell covers, in millimetres.</summary>
        public double Width
        {
            get
            {
                double width = 0;
                for (var i = ColIndex; i < ColIndex + ColSpan && i < Row.Table.Cols.Count; i++) width += Row.Table.Cols[i].ColWidth;
                return width;
            }
            set => Col.ColWidth = value - (Width - Col.ColWidth);
        }

        public int ColSpan
        {
            get => m_colSpan;
            set => SetSpan(value, m_rowSpan);
        }

        public int RowSpan
        {
            get => m_rowSpan;
            set => SetSpan(m_colSpan, value);
        }

        public override IElement ParentElement
        {
            get => Row;
            set { }
        }

        protected override TsFormat GetFormatSource() => Row?.Format;

        public override Type Renderer => null;

        /// <summary>
        /// Puts this cell into every slot of the new span (rows that exist) and fresh cells back
        /// into slots it no longer covers.
        /// </summary>
        private void SetSpan(int colSpan, int rowSpan)
        {
            var rows = Row.Table.Rows;
            var rowIndex = Row.Index;
            colSpan = Math.Max(1, Math.Min(colSpan, Row.Cells.Count - ColIndex));
            rowSpan = Math.Max(1, rowIndex < 0 ? 1 : Math.Min(rowSpan, rows.Count - rowIndex));
            if (colSpan == m_colSpan && rowSpan == m_rowSpan) return;
            if (rowIndex >= 0)
            {
                ForEachSlot(m_colSpan, m_rowSpan, (row, col) =>
                {
                    if (ReferenceEquals(row.Cells[col], this)) row.Cells[col] = new CellElement(row, col);
                });
            }

            m_colSpan = colSpan;
            m_rowSpan = rowSpan;
            if (rowIndex >= 0) ForEachSlot(colSpan, rowSpan, (row, col) => row.Cells[col] = this);
        }

        private void ForEachSlot(int colSpan, int rowSpan, Action<RowElement, int> action)
        {
            var rows = Row.Table.Rows;
            var rowIndex = Row.Index;
            for (var r = rowIndex; r < rowIndex + rowSpan && r < rows.Count; r++)
            {
                for (var c = ColIndex; c < ColIndex + colSpan && c < rows[r].Cells.Count; c++)
                {
                    if (r == rowIndex && c == ColIndex) continue;
                    action(rows[r], c);
                }
            }
        }
    }
}
