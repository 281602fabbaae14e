using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>A row of a table, with one cell per column (a spanning cell fills several).</summary>
    public class RowElement : ElementBase
    {
        public RowElement(TableElement table) : base(table?.Doc)
        {
            ParentElement = table;
            Cells = new ElementCollection<CellElement>(this);
            for (var i = 0; i < table.Cols.Count; i++) Cells.Add(new CellElement(this, i));
            RowHeight = table.DefaultRowHeight;
            RowHeightRule = table.DefaultRowHeightRule;
        }

        /// <summary>The table holding the row; a row moved to another table follows its ParentElement.</summary>
        public TableElement Table => ParentElement as TableElement;

        public ElementCollection<CellElement> Cells { get; }

        public int Index => Table.Rows.IndexOf(this);

        /// <summary>Height in millimetres, used as <see cref="RowHeightRule"/> says.</summary>
        public double RowHeight { get; private set; }

        public HeightRule RowHeightRule { get; private set; }

        /// <summary>Sets the height and keeps the rule.</summary>
        public void SetRowHeight(double height) => SetRowHeight(height, RowHeightRule);

        public void SetRowHeight(double height, HeightRule rule)
        {
            RowHeight = height;
            RowHeightRule = rule;
        }

        /// <summary>The text angle of the row's cells; setting it sets every cell's.</summary>
        public int TextAngle
        {
            get => Cells.Count > 0 ? Cells[0].TextAngle : 0;
            set
            {
                foreach (CellElement cell in Cells) cell.TextAngle = value;
            }
        }

        protected override TsFormat GetFormatSource() => Table?.Format;

        public override Type Renderer => null;
    }
}
