/*
 * Renders a section by making sure a worksheet named after it exists, then handing each child to
 * the renderer its Renderer type names, through a new RendererFactory for this workbook.
 */
using System;
using System.Linq;
using Aspose.Cells;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    public class SectionElementRenderer : ISectionElementRenderer
    {
        private readonly Workbook m_wBook;
        public SectionElementRenderer(Workbook wBook)
        {
            m_wBook = wBook;
        }
        public void Render(IElement element)
        {
            if (!(element is SectionElement))
                throw new ArgumentException("element ist nicht vom Typ SectionElement");
            SectionElement el = (SectionElement) element;

            // Create a new sheet if there is no one with the sectionname
            string sheetName = el.SectionName;
            // An empty or null name adds no sheet, and a name that already exists is not added
            // twice.
            if (string.IsNullOrEmpty(sheetName) == false && m_wBook.Worksheets.OfType<Worksheet>().All(w => w.Name != sheetName))
                m_wBook.Worksheets.Add(sheetName);

            // A fresh factory means fresh renderer instances, and its
            // CalculateFormulaAndWriteResultInCell stays false for tables inside sections.
            RendererFactory factory = new RendererFactory(m_wBook);
            foreach (IElement childElement in el.ChildElements)
            {
                // Children without a parent get this section as parent before they are rendered.
                if (childElement.ParentElement == null)
                    childElement.ParentElement = el;
                factory.GetRenderer(childElement.Renderer).Render(childElement);
            }
        }
    }
}
