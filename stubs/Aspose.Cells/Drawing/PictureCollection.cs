// Stand-in for Aspose.Cells.Drawing.PictureCollection (paid library, not served).
using System.Collections.Generic;
using System.IO;

namespace Aspose.Cells.Drawing
{
    public class PictureCollection
    {
        private readonly List<Picture> m_pictures = new List<Picture>();
        public int Count => m_pictures.Count;
        public Picture this[int index] => m_pictures[index];

        public int Add(int upperLeftRow, int upperLeftColumn, Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                m_pictures.Add(new Picture(upperLeftRow, upperLeftColumn, copy.ToArray()));
            }
            return m_pictures.Count - 1;
        }
    }
}
