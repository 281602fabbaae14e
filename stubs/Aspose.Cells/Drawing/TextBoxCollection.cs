// Stand-in for Aspose.Cells.Drawing.TextBoxCollection (paid library, not served).
using System.Collections.Generic;

namespace Aspose.Cells.Drawing
{
    public class TextBoxCollection
    {
        private readonly List<TextBox> m_boxes = new List<TextBox>();
        public int Count => m_boxes.Count;
        public TextBox this[int index] => m_boxes[index];
        public int Add(int upperLeftRow, int upperLeftColumn, int height, int width) { m_boxes.Add(new TextBox(upperLeftRow, upperLeftColumn, height, width)); return m_boxes.Count - 1; }
    }
}
