// Part of the Aspose.Words stand-in: the text form a saved document takes and that loading reads back. It is the
// document's GetText(): paragraphs end with \r, cells with \a (a row with one more \a), sections with \f, and
// fields stand as \u0013code\u0014result\u0015.
using System.Text;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    internal static class DocumentText
    {
        /// <summary>
        /// Only paragraphs, runs, tables, sections and field marks are rebuilt from the text, so
        /// fonts, styles, shapes, headers and footers are lost, unlike a document that Aspose.Words
        /// loads.
        /// </summary>
        public static void Read(Document doc, string text)
        {
            doc.RemoveAllChildren();
            Section section = null;
            Paragraph paragraph = null;
            Table table = null;
            Row row = null;
            Cell cell = null;
            var run = new StringBuilder();
            char previous = '\0';

            void FlushRun()
            {
                if (run.Length == 0) return;
                Para().AppendChild(new Run(doc, run.ToString()));
                run.Clear();
            }
            Paragraph Para()
            {
                if (paragraph == null) paragraph = new Paragraph(doc);
                return paragraph;
            }
            Body Body()
            {
                if (section == null)
                {
                    section = new Section(doc);
                    doc.AppendChild(section);
                    section.AppendChild(new Body(doc));
                }
                return section.Body;
            }

            foreach (char c in text)
            {
                switch (c)
                {
                    case '\r':
                        FlushRun();
                        if (row != null) { if (cell == null) cell = new Cell(doc); cell.AppendChild(Para()); }
                        else { table = null; Body().AppendChild(Para()); }
                        paragraph = null;
                        break;
                    case '\a':
                        FlushRun();
                        if (previous == '\a' && paragraph == null && cell == null)
                        {
                            row = null;
                            break;
                        }
                        if (table == null) { table = new Table(doc); Body().AppendChild(table); }
                        if (row == null) { row = new Row(doc); table.AppendChild(row); }
                        if (cell == null) cell = new Cell(doc);
                        cell.AppendChild(Para());
                        row.AppendChild(cell);
                        cell = null;
                        paragraph = null;
                        break;
                    case '\f':
                        FlushRun();
                        if (paragraph != null) Body().AppendChild(paragraph);
                        Body();
                        paragraph = null;
                        section = null;
                        table = null;
                        break;
                    case ControlChar.FieldStartChar:
                        FlushRun();
                        Para().AppendChild(new FieldStart(doc, FieldType.FieldNone));
                        break;
                    case ControlChar.FieldSeparatorChar:
                        FlushRun();
                        Para().AppendChild(new FieldSeparator(doc, FieldType.FieldNone));
                        break;
                    case ControlChar.FieldEndChar:
                        FlushRun();
                        Para().AppendChild(new FieldEnd(doc, FieldType.FieldNone));
                        break;
                    default:
                        run.Append(c);
                        break;
                }
                previous = c;
            }
            FlushRun();
            if (paragraph != null) Body().AppendChild(paragraph);
            if (doc.FirstSection == null) Body().AppendChild(new Paragraph(doc));
            foreach (FieldStart start in doc.GetChildNodes(NodeType.FieldStart, true)) FieldChar.SetTypes(start);
        }

        // The text without field codes, with line ends for paragraphs and cells, as a plain-text save writes it.
        public static string ToPlain(string text)
        {
            var sb = new StringBuilder();
            var inCode = new System.Collections.Generic.Stack<bool>();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case ControlChar.FieldStartChar: inCode.Push(true); break;
                    case ControlChar.FieldSeparatorChar: if (inCode.Count > 0) { inCode.Pop(); inCode.Push(false); } break;
                    case ControlChar.FieldEndChar: if (inCode.Count > 0) inCode.Pop(); break;
                    default:
                        if (inCode.Count > 0 && inCode.Peek()) break;
                        if (c == '\r') sb.Append("\r\n");
                        else if (c == '\a' && i + 1 < text.Length && text[i + 1] == '\a') { sb.Append("\r\n"); i++; }
                        else if (c == '\a') sb.Append('\t');
                        else if (c == '\f') sb.Append("\r\n");
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
