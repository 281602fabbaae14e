/*
 * Copies a footer element's left, middle and right texts into the page footer of every worksheet
 * the workbook holds when Render runs. Each part is formatted once with the element's own format
 * before the sheet loop.
 */
using System;
using Aspose.Cells;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    internal class FooterElementRenderer : IFooterElementRenderer
    {
        private readonly Workbook m_wBook;
        public FooterElementRenderer(Workbook wBook)
        {
            m_wBook = wBook;
        }
        public void Render(IElement element)
        {
            // A null element also fails the type test, so both null and any other element type end
            // in ArgumentException.
            if (!(element is FooterElement))
                throw new ArgumentException("element ist null oder nicht vom Typ FooterElement");
            FooterElement hel = (FooterElement)element;
            // Alignment: 0 -> left, 1 -> middle, 2 -> right
            string sleft = ExcelTools.GetHeaderOrFooterString(hel.Left, hel.Format);
            string smiddle = ExcelTools.GetHeaderOrFooterString(hel.Middle, hel.Format);
            string sright = ExcelTools.GetHeaderOrFooterString(hel.Right, hel.Format);

            foreach (Worksheet sheet in m_wBook.Worksheets)
            {
                sheet.PageSetup.SetFooter(0, sleft);
                sheet.PageSetup.SetFooter(1, smiddle);
                sheet.PageSetup.SetFooter(2, sright);
            }
        }
    }
}
