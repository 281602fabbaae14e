// Stand-in for Aspose.Cells.CommentCollection (paid library, not served).
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class CommentCollection
    {
        private readonly List<Comment> m_comments = new List<Comment>();
        public int Count => m_comments.Count;
        public Comment this[int index] => m_comments[index];
        public int Add(int row, int column) { m_comments.Add(new Comment(row, column)); return m_comments.Count - 1; }
    }
}
