// Stand-in for Aspose.Words.DocumentBuilder (paid library, not served): writes text, fields, tables and images at a
// cursor (a paragraph and the node the next insert goes before; none means the paragraph's end).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.MailMerging;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public class DocumentBuilder
    {
        private Paragraph m_paragraph;
        private Node m_node;
        private readonly Stack<Table> m_tables = new Stack<Table>();
        private Row m_row;

        public DocumentBuilder() : this(new Document()) { }

        public DocumentBuilder(Document doc)
        {
            Document = doc;
            MoveToDocumentStart();
        }

        public Document Document { get; }
        public Font Font { get; private set; } = new Font();
        public CellFormat CellFormat { get; } = new CellFormat();
        public RowFormat RowFormat { get; } = new RowFormat();
        public ParagraphFormat ParagraphFormat => m_paragraph.ParagraphFormat;
        public PageSetup PageSetup => CurrentSection.PageSetup;
        public Paragraph CurrentParagraph => m_paragraph;
        public Section CurrentSection => m_paragraph.ParentSection ?? Document.LastSection;
        public Story CurrentStory => m_paragraph.ParentStory;

        private void Insert(Node node) => m_paragraph.InsertBefore(node, m_node);

        private Run NewRun(string text)
        {
            var run = new Run(Document, text);
            Font.CopyTo(run.Font);
            return run;
        }

        public void Write(string text)
        {
            var parts = (text ?? string.Empty).Replace("\r\n", "\r").Replace('\n', '\r').Split('\r');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0) InsertParagraph();
                if (parts[i].Length > 0) Insert(NewRun(parts[i]));
            }
        }

        public void Writeln(string text)
        {
            Write(text);
            InsertParagraph();
        }

        public void Writeln() => InsertParagraph();

        public Paragraph InsertParagraph()
        {
            var current = m_paragraph;
            var next = (Paragraph)current.Clone(false);
            current.ParentNode.InsertAfter(next, current);
            for (var n = m_node; n != null;)
            {
                var following = n.NextSibling;
                next.AppendChild(n);
                n = following;
            }
            m_paragraph = next;
            m_node = next.FirstChild;
            return current;
        }

        public void InsertBreak(BreakType breakType)
        {
            switch (breakType)
            {
                case BreakType.ParagraphBreak: InsertParagraph(); break;
                case BreakType.LineBreak: Write(ControlChar.LineBreak); break;
                case BreakType.PageBreak: Insert(NewRun(ControlChar.PageBreak)); break;
                case BreakType.ColumnBreak: Insert(NewRun(ControlChar.ColumnBreak)); break;
                // Every remaining break type makes the same new section, and nothing here sets its
                // start kind from breakType; Aspose.Words sets the new section's start (new page,
                // continuous, even or odd page) from the break type.
                default: InsertSectionBreak(); break;
            }
        }

        private void InsertSectionBreak()
        {
            InsertParagraph();
            var section = CurrentSection;
            var next = (Section)section.Clone(false);
            section.ParentNode.InsertAfter(next, section);
            var body = new Body(Document);
            next.AppendChild(body);
            for (Node n = m_paragraph; n != null;)
            {
                var following = n.NextSibling;
                body.AppendChild(n);
                n = following;
            }
        }

        /// <summary>
        /// Aspose.Words updates a field inserted this way. Here, through FieldBuilder, a merge
        /// field's result is its name in « », a QUOTE field gets a computed result, and every other
        /// field keeps an empty result.
        /// </summary>
        public Field InsertField(string fieldCode) => InsertField(fieldCode, null);

        public Field InsertField(string fieldCode, string fieldValue) => FieldBuilder.Insert(m_paragraph, m_node, fieldCode, fieldValue, Font);

        public void InsertHtml(string html) => InsertHtml(html, false);

        // The stand-in keeps the text of the HTML: tags are dropped, paragraph and line tags become breaks.
        public void InsertHtml(string html, bool useBuilderFormatting)
        {
            // The useBuilderFormatting argument is ignored, and the text always takes the
            // builder's font through Write; Aspose.Words applies builder formatting only when the
            // argument is true.
            var text = Regex.Replace(html ?? string.Empty, @"<br\s*/?>", ControlChar.LineBreak, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</(p|div|li|h\d)\s*>", "\r", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            Write(text.Replace("\n", string.Empty).TrimEnd('\r'));
        }

        public Node InsertNode(Node node)
        {
            Insert(node);
            return node;
        }

        /// <summary>Marks the start of a named bookmark at the cursor.</summary>
        public BookmarkStart StartBookmark(string bookmarkName) => (BookmarkStart)InsertNode(new BookmarkStart(Document, bookmarkName));

        /// <summary>Marks the end of the named bookmark at the cursor.</summary>
        public BookmarkEnd EndBookmark(string bookmarkName) => (BookmarkEnd)InsertNode(new BookmarkEnd(Document, bookmarkName));

        public Table StartTable()
        {
            var table = new Table(Document);
            m_paragraph.ParentNode.InsertBefore(table, m_paragraph);
            m_tables.Push(table);
            m_row = null;
            return table;
        }

        public Cell InsertCell()
        {
            var table = m_tables.Peek();
            if (m_row == null) m_row = (Row)table.AppendChild(new Row(Document));
            var cell = new Cell(Document);
            CellFormat.CopyTo(cell.CellFormat);
            m_row.AppendChild(cell);
            var paragraph = new Paragraph(Document);
            cell.AppendChild(paragraph);
            m_paragraph = paragraph;
            m_node = null;
            return cell;
        }

        public Row EndRow()
        {
            var row = m_row;
            CopyRowFormat(row);
            m_row = null;
            return row;
        }

        /// <summary>
        /// Only these four row settings reach the row here, while Aspose.Words applies all of the
        /// builder's RowFormat to the row it ends.
        /// </summary>
        private void CopyRowFormat(Row row)
        {
            row.RowFormat.Height = RowFormat.Height;
            row.RowFormat.HeightRule = RowFormat.HeightRule;
            row.RowFormat.HeadingFormat = RowFormat.HeadingFormat;
            row.RowFormat.AllowBreakAcrossPages = RowFormat.AllowBreakAcrossPages;
        }

        public Table EndTable()
        {
            var table = m_tables.Pop();
            if (m_row != null) EndRow();
            if (!(table.NextSibling is Paragraph)) table.ParentNode.InsertAfter(new Paragraph(Document), table);
            m_paragraph = (Paragraph)table.NextSibling;
            m_node = m_paragraph.FirstChild;
            m_row = m_tables.Count > 0 ? (Row)table.GetAncestor(NodeType.Row) : null;
            return table;
        }

        public void MoveTo(Node node)
        {
            if (node is Paragraph paragraph)
            {
                m_paragraph = paragraph;
                m_node = paragraph.FirstChild;
            }
            else if (node is CompositeNode composite && !(node is Shape))
            {
                var first = composite.GetChildNodes(NodeType.Paragraph, true)[0] as Paragraph;
                if (first == null) composite.AppendChild(first = new Paragraph(Document));
                MoveTo(first);
            }
            else
            {
                m_paragraph = (Paragraph)node.ParentNode;
                m_node = node;
            }
        }

        public void MoveToDocumentStart() => MoveToStoryStart(Document.FirstSection.Body);

        public void MoveToDocumentEnd() => MoveToStoryEnd(Document.LastSection.Body);

        private void MoveToStoryStart(Story story)
        {
            if (story.FirstParagraph == null) story.AppendChild(new Paragraph(Document));
            MoveTo(story.FirstParagraph);
        }

        private void MoveToStoryEnd(Story story)
        {
            if (story.LastParagraph == null) story.AppendChild(new Paragraph(Document));
            m_paragraph = story.LastParagraph;
            m_node = null;
        }

        public void MoveToHeaderFooter(HeaderFooterType headerFooterType)
        {
            var section = CurrentSection;
            var headerFooter = section.HeadersFooters[headerFooterType];
            if (headerFooter == null) section.AppendChild(headerFooter = new HeaderFooter(Document, headerFooterType));
            MoveToStoryStart(headerFooter);
        }


        public bool MoveToMergeField(string fieldName) => MoveToMergeField(fieldName, false, true);

        public bool MoveToMergeField(string fieldName, bool isAfter, bool isDeleteField)
        {
            foreach (FieldStart start in Document.GetChildNodes(NodeType.FieldStart, true))
            {
                if (start.FieldType != FieldType.FieldMergeField) continue;
                var field = (FieldMergeField)start.GetField();
                if (!string.Equals(field.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) continue;
                var paragraph = (Paragraph)start.ParentNode;
                var anchor = isAfter ? field.End?.NextSibling : start;
                if (isDeleteField)
                {
                    anchor = field.Remove();
                }
                m_paragraph = paragraph;
                m_node = anchor;
                return true;
            }
            return false;
        }

        /// <summary>
        /// This returns nothing, while Aspose.Words returns the row it deleted.
        /// </summary>
        public void DeleteRow(int tableIndex, int rowIndex)
        {
            var table = (Table)CurrentStory.GetChildNodes(NodeType.Table, true)[tableIndex];
            table.Rows[rowIndex]?.Remove();
        }
    }
}
