/*
 * Writes a TextElement's value and style into column A of the active cell's row, then moves the
 * active cell one row down so that the next element follows it.
 */
using System;
using Aspose.Cells;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    internal class TextElementRenderer : ITextElementRenderer
    {
        private readonly Workbook m_wBook;
        public TextElementRenderer(Workbook wBook)
        {
            m_wBook = wBook;
        }
        

        public void Render(IElement element)
        {
            if (!(element is TextElement))
                throw new ArgumentException("element ist nicht vom Typ TextElement");

            TextElement textE = (TextElement)element;

            Worksheet wSheet = ExcelTools.GetWorksheet(m_wBook, element);

            // Row and Column of current Cell
            int rowIndex;
            int columnIndex;
            CellsHelper.CellNameToIndex(wSheet.ActiveCell, out rowIndex, out columnIndex);

            // The column is always 0; the active cell's column is only carried over to the new
            // active cell.
            Cell wCell = wSheet.Cells[rowIndex, 0];

            Style style = wCell.GetStyle();
            RendererFactory.PutValue(element, wCell, style);
            RendererFactory.SetStyle(m_wBook, textE.Format, style, textE.Doc, true);
            wCell.SetStyle(style);

            wSheet.ActiveCell = CellsHelper.CellIndexToName(rowIndex + 1, columnIndex);
        }
    }
}
