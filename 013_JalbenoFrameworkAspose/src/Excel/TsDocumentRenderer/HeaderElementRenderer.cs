/*
 * Copies a header element's left, middle and right texts into the page header of every worksheet
 * present when Render runs, building each part once before looping over the sheets.
 */
using System;
using Aspose.Cells;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    public class HeaderElementRenderer : IHeaderElementRenderer
    {
        private readonly Workbook m_wb;
        public HeaderElementRenderer(Workbook wb)
        {
            m_wb = wb;
        }
        public void Render(IElement element)
        {
            if (!(element is HeaderElement))
                throw new ArgumentException("element ist null oder nicht vom Typ HeaderElement");
            HeaderElement hel = (HeaderElement)element;
            // Alignment: 0 -> left, 1 -> middle, 2 -> right
            string sleft = ExcelTools.GetHeaderOrFooterString(hel.Left, null);
            // Like the left part, these strings are built with a null format, so unlike the footer
            // the element's Format does not reach the header text.
            string smiddle = ExcelTools.GetHeaderOrFooterString(hel.Middle, null);
            string sright = ExcelTools.GetHeaderOrFooterString(hel.Right, null);

            foreach (Worksheet sheet in m_wb.Worksheets)
            {
                sheet.PageSetup.SetHeader(0, sleft);
                sheet.PageSetup.SetHeader(1, smiddle);
                sheet.PageSetup.SetHeader(2, sright);
            }
        }
    }
}
