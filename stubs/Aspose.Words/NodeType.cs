// Stand-in for Aspose.Words.NodeType (paid library, not served).
namespace Aspose.Words
{
    public enum NodeType
    {
        Any, Document, Section, Body, HeaderFooter, Table, Row, Cell, Paragraph, Run, FieldStart, FieldSeparator, FieldEnd, Shape, GroupShape, BookmarkStart, BookmarkEnd
    }
}
