/*
 * Accepts page break elements for the workbook but writes nothing; Render leaves every worksheet
 * unchanged for any element.
 */
using Aspose.Cells;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    internal class PageBreakeElementRenderer : IPageBrakeElementRenderer
    {
        private Workbook m_wBook;
        public PageBreakeElementRenderer(Workbook wBook)
        {
            m_wBook = wBook;
        }
        public void Render(IElement element)
        {
        }
    }
}
