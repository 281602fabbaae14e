/*
 * Plain data holder for one display cell: text, colours and a note. By default it spans one
 * column, sits at row 0 and has an empty SubContents list for nested child cells.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jalbeno.Core.Gantt
{
    public class GanttCellContent
    {
        public GanttCellContent()
        {
            ColumnMergeCount = 1;
            SubContents = new List<GanttCellContent>();
            RowIndex = 0;
        }

        public string Text { get; set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public int ColumnMergeCount { get; set; }

        public int RowIndex { get; set; }

        public System.Collections.Generic.List<GanttCellContent> SubContents { get; set; }

        public string Note { get; set; }
    }
}
