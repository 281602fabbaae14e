using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A table with a fixed number of columns (widths in millimetres) and rows added on demand.
    /// Rows, columns and cells copy the table's format when their own format is first read.
    /// </summary>
    public class TableElement : ElementBase
    {
        /// <summary>Consecutive rows kept together on one page.</summary>
        public class RowGroup
        {
            public int StartIndex { get; set; }

            public int Length { get; set; }

            public bool CanSplit { get; set; }
        }

        private double m_defaultColWidth;

        public TableElement(TsDocument doc, int cols) : this(doc, cols, 0)
        {
        }

        public TableElement(TsDocument doc, int cols, int rows) : base(doc)
        {
            Cols = new ElementCollection<ColElement>(this);
            Rows = new ElementCollection<RowElement>(this);
            RowGroups = new List<RowGroup>();
            CellMargings = new TsPageMargins { Top = -1, Bottom = -1, Left = -1, Right = -1 };
            m_defaultColWidth = cols > 0 && doc != null ? doc.GetPaperWith() / cols : 20;
            for (var i = 0; i < cols; i++) Cols.Add(new ColElement(this, i) { ColWidth = m_defaultColWidth });
            AddNewRows(rows);
        }

        public ElementCollection<ColElement> Cols { get; }

        public ElementCollection<RowElement> Rows { get; }

        public List<RowGroup> RowGroups { get; }

        /// <summary>Rows repeated at the top of each page.</summary>
        public int HeaderRowCount { get; set; }

        public int HeaderColumnCount { get; set; }

        /// <summary>The inner margins of the cells in points; a negative side means the renderer's default.</summary>
        public TsPageMargins CellMargings { get; set; }

        /// <summary>Setting it gives every column this width.</summary>
        public double DefaultColWidth
        {
            get => m_defaultColWidth;
            set
            {
                m_defaultColWidth = value;
                foreach (ColElement col in Cols) col.ColWidth = value;
            }
        }

        public double DefaultRowHeight { get; private set; }

        public HeightRule DefaultRowHeightRule { get; private set; }

        /// <summary>In Excel, the header rows stay visible when scrolling.</summary>
        public bool FreezeHeaderPanes { get; set; }

        /// <summary>In Excel, the header rows are printed on every page.</summary>
        public bool UseHeaderAsPrintTitle { get; set; }

        public double Width => Cols.Sum(c => ((ColElement)c).ColWidth);

        public override Type Renderer => typeof(ITableElementRenderer);

        public RowElement AddNewRow()
        {
            var row = new RowElement(this);
            Rows.Add(row);
            return row;
        }

        public IList<RowElement> AddNewRows(int count)
        {
            var rows = new List<RowElement>();
            for (var i = 0; i < count; i++) rows.Add(AddNewRow());
            return rows;
        }

        /// <summary>Sets the height of all rows, and of rows added later.</summary>
        public void SetDefaultRowHeight(double height, HeightRule rule)
        {
            DefaultRowHeight = height;
            DefaultRowHeightRule = rule;
            foreach (RowElement row in Rows) row.SetRowHeight(height, rule);
        }

        /// <summary>A thin black line around every cell.</summary>
        public void SetDefaultBorder()
        {
            Format.Border.SetForAll(TsBorder.TsBorderStyle.Single, Color.Black, TsBorder.DefaultWidth);
        }
    }
}
