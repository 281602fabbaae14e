// Stand-in for Aspose.Cells.Worksheet (paid library, not served).
using Aspose.Cells.Drawing;

namespace Aspose.Cells
{
    public class Worksheet
    {
        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
            Cells = new Cells(this);
        }

        public Workbook Workbook { get; }
        public string Name { get; set; }
        public Cells Cells { get; }
        public PageSetup PageSetup { get; } = new PageSetup();
        public CommentCollection Comments { get; } = new CommentCollection();
        public PictureCollection Pictures { get; } = new PictureCollection();
        public TextBoxCollection TextBoxes { get; } = new TextBoxCollection();
        public HorizontalPageBreakCollection HorizontalPageBreaks { get; } = new HorizontalPageBreakCollection();
        public string ActiveCell { get; set; } = "A1";
        public int Index => Workbook.Worksheets.IndexOf(this);

        public ErrorCheckOptionCollection ErrorCheckOptions { get; } = new ErrorCheckOptionCollection();

        // The stand-in keeps formulas as text and computes none of them.
        public void CalculateFormula(CalculationOptions options, bool recursive) { }

        /// <summary>
        /// These three do nothing in this stub, whereas Aspose.Cells fits a row's height or a
        /// column's width to its content and freezes the panes.
        /// </summary>
        public void AutoFitRow(int rowIndex) { }
        public void AutoFitColumn(int columnIndex) { }
        public void FreezePanes(int row, int column, int freezedRows, int freezedColumns) { }
    }
}
