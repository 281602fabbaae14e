// Stand-in for Aspose.Words.MailMerging.MailMerge (paid library, not served). Fills MERGEFIELD fields from a data
// source: Execute fills the whole document for each record (a copy of the sections for every record after the first);
// ExecuteWithRegions repeats the content between «TableStart:Name» and «TableEnd:Name» (whole rows when both sit in
// one table) for each record of the source named Name, filling nested regions from its child sources. A field the
// source has no value for stays. The field merging callback sees each field first and may set Text or remove it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words.MailMerging
{
    public class MailMerge
    {
        private const string RegionStart = "TableStart:";
        private const string RegionEnd = "TableEnd:";
        private const string ImagePrefix = "Image:";
        private readonly Document m_doc;

        internal MailMerge(Document doc) { m_doc = doc; }

        public IFieldMergingCallback FieldMergingCallback { get; set; }
        /// <summary>
        /// Only RemoveEmptyParagraphs, RemoveUnusedRegions and RemoveUnusedFields change anything
        /// in this stub; RemoveContainingFields and RemoveStaticFields are ignored, unlike
        /// Aspose.Words, which removes the fields holding merge fields or the static fields when
        /// those flags are set.
        /// </summary>
        public MailMergeCleanupOptions CleanupOptions { get; set; }

        public string[] GetFieldNames() => MergeFields(new[] { m_doc }).Select(f => f.FieldName).ToArray();

        public void Execute(string[] fieldNames, object[] values) => Execute(new ValuesDataSource(fieldNames, values));

        public void Execute(IMailMergeDataSource dataSource)
        {
            var template = m_doc.Sections.Select(s => s.Clone(true)).ToList();
            int record = 0;
            while (dataSource.MoveNext())
            {
                var targets = record == 0 ? m_doc.Sections.ToList() : template.Select(s => m_doc.AppendChild(m_doc.ImportNode(s, true))).ToList();
                MergeFieldsIn(targets, dataSource, record++);
            }
            Cleanup(m_doc);
        }

        public void ExecuteWithRegions(IMailMergeDataSource dataSource)
        {
            var region = FindRegion(new[] { m_doc }, dataSource.TableName);
            if (region != null) FillRegion(region.Value.start, region.Value.end, dataSource);
            Cleanup(m_doc);
        }

        // Fills the regions named after the tables of the set; with RemoveUnusedRegions, regions left unfilled go.
        public void ExecuteWithRegions(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables) ExecuteWithRegions(new DataTableSource(table));
            if ((CleanupOptions & MailMergeCleanupOptions.RemoveUnusedRegions) == 0) return;
            foreach (var field in MergeFields(new[] { m_doc }).ToList())
            {
                if (!IsInDocument(field.Start) || !field.FieldName.StartsWith(RegionStart, StringComparison.OrdinalIgnoreCase)) continue;
                var region = FindRegion(new[] { m_doc }, field.FieldName.Substring(RegionStart.Length));
                if (region != null) foreach (var unit in RegionUnits(region.Value.start, region.Value.end)) unit.Remove();
            }
        }

        internal static string FieldNameOf(string fieldCode)
        {
            var code = fieldCode.Trim();
            if (code.StartsWith("MERGEFIELD", StringComparison.OrdinalIgnoreCase)) code = code.Substring(10).Trim();
            if (code.StartsWith("\""))
            {
                int close = code.IndexOf('"', 1);
                return close < 0 ? code.Substring(1) : code.Substring(1, close - 1);
            }
            int end = code.IndexOfAny(new[] { ' ', '\t' });
            return end < 0 ? code : code.Substring(0, end);
        }

        private static IEnumerable<FieldMergeField> MergeFields(IEnumerable<Node> roots)
        {
            foreach (var root in roots)
            {
                if (root is FieldStart s && s.FieldType == FieldType.FieldMergeField) yield return new FieldMergeField(s);
                if (root is CompositeNode c)
                    foreach (FieldStart start in c.GetChildNodes(NodeType.FieldStart, true))
                        if (start.FieldType == FieldType.FieldMergeField) yield return new FieldMergeField(start);
            }
        }

        private static bool IsRegionMark(string name) =>
            name.StartsWith(RegionStart, StringComparison.OrdinalIgnoreCase) || name.StartsWith(RegionEnd, StringComparison.OrdinalIgnoreCase);

        private static bool IsInDocument(Node node)
        {
            while (node.ParentNode != null) node = node.ParentNode;
            return node is DocumentBase;
        }

        private static (FieldMergeField start, FieldMergeField end)? FindRegion(IEnumerable<Node> roots, string name)
        {
            FieldMergeField start = null;
            int depth = 0;
            foreach (var field in MergeFields(roots).ToList())
            {
                var fieldName = field.FieldName;
                if (string.Equals(fieldName, RegionStart + name, StringComparison.OrdinalIgnoreCase))
                {
                    if (start == null) start = field;
                    else depth++;
                }
                else if (start != null && string.Equals(fieldName, RegionEnd + name, StringComparison.OrdinalIgnoreCase))
                {
                    if (depth == 0) return (start, field);
                    depth--;
                }
            }
            return null;
        }

        // The nodes a region repeats: the rows from its start row to its end row when both marks are in one table,
        // otherwise the children of the innermost node holding both marks, from the one holding the start to the one
        // holding the end.
        private static List<Node> RegionUnits(Field start, Field end)
        {
            var startRow = start.Start.GetAncestor(NodeType.Row);
            var endRow = end.Start.GetAncestor(NodeType.Row);
            Node first, last;
            if (startRow != null && endRow != null && startRow.ParentNode == endRow.ParentNode)
            {
                first = startRow;
                last = endRow;
            }
            else
            {
                var endAncestors = new HashSet<Node>();
                for (Node n = end.End ?? (Node)end.Start; n != null; n = n.ParentNode) endAncestors.Add(n);
                first = start.Start;
                while (first.ParentNode != null && !endAncestors.Contains(first.ParentNode)) first = first.ParentNode;
                last = end.End ?? (Node)end.Start;
                while (last.ParentNode != first.ParentNode) last = last.ParentNode;
            }
            var units = new List<Node>();
            for (var n = first; n != null; n = n.NextSibling)
            {
                units.Add(n);
                if (n == last) break;
            }
            return units;
        }

        private void FillRegion(FieldMergeField start, FieldMergeField end, IMailMergeDataSource dataSource)
        {
            var units = RegionUnits(start, end);
            var container = units[0].ParentNode;
            var template = units.Select(u => u.Clone(true)).ToList();
            int record = 0;
            while (dataSource.MoveNext())
            {
                var copies = template.Select(u => container.InsertBefore(u.Clone(true), units[0])).ToList();
                var marks = FindRegion(copies, dataSource.TableName);
                marks?.start.Remove();
                marks?.end.Remove();
                FillChildRegions(copies, dataSource);
                MergeFieldsIn(copies, dataSource, record++);
            }
            if (record > 0 || (CleanupOptions & MailMergeCleanupOptions.RemoveUnusedRegions) != 0)
                foreach (var unit in units) unit.Remove();
        }

        private void FillChildRegions(List<Node> copies, IMailMergeDataSource dataSource)
        {
            var done = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in MergeFields(copies).ToList())
            {
                var name = field.FieldName;
                if (!name.StartsWith(RegionStart, StringComparison.OrdinalIgnoreCase) || !IsInDocument(field.Start)) continue;
                var childName = name.Substring(RegionStart.Length);
                if (!done.Add(childName)) continue;
                var child = dataSource.GetChildDataSource(childName);
                var region = child == null ? null : FindRegion(copies, childName);
                if (region != null) FillRegion(region.Value.start, region.Value.end, child);
            }
        }

        private void MergeFieldsIn(IEnumerable<Node> roots, IMailMergeDataSource dataSource, int record)
        {
            foreach (var field in MergeFields(roots.ToList()).ToList())
            {
                if (!IsInDocument(field.Start)) continue;
                var name = field.FieldName;
                if (IsRegionMark(name)) continue;
                bool isImage = name.StartsWith(ImagePrefix, StringComparison.OrdinalIgnoreCase);
                var dataName = isImage ? name.Substring(ImagePrefix.Length) : name;
                if (!dataSource.GetValue(dataName, out var value))
                {
                    if ((CleanupOptions & MailMergeCleanupOptions.RemoveUnusedFields) != 0) field.Remove();
                    continue;
                }
                if (isImage) MergeImage(field, dataSource, record, dataName, value);
                else MergeText(field, dataSource, record, dataName, value);
            }
        }

        /// <summary>
        /// The record index is passed in but stored nowhere, so a callback cannot learn which
        /// record is being merged, unlike Aspose.Words, which reports it to the callback.
        /// </summary>
        private void Fill<T>(T args, FieldMergeField field, IMailMergeDataSource dataSource, int record, string dataName, object value) where T : FieldMergingArgsBase
        {
            args.Document = m_doc;
            args.Field = field;
            args.TableName = dataSource.TableName;
            args.FieldName = dataName;
            args.DocumentFieldName = field.FieldName;
            args.FieldValue = value;
        }

        private void MergeText(FieldMergeField field, IMailMergeDataSource dataSource, int record, string dataName, object value)
        {
            var args = new FieldMergingArgs();
            Fill(args, field, dataSource, record, dataName, value);
            FieldMergingCallback?.FieldMerging(args);
            if (!IsInDocument(field.Start)) return;
            var text = args.Text ?? Convert.ToString(args.FieldValue) ?? string.Empty;
            text = text.Trim();
            text = text.Replace("\r\n", ControlChar.LineBreak).Replace("\n", ControlChar.LineBreak).Replace("\r", ControlChar.LineBreak);
            var run = new Run(field.Start.Document, text);
            (field.Start.NextSibling as Run)?.Font.CopyTo(run.Font);
            var paragraph = field.Start.ParentNode;
            if (text.Length > 0) paragraph.InsertBefore(run, field.Start);
            field.Remove();
        }

        private void MergeImage(FieldMergeField field, IMailMergeDataSource dataSource, int record, string dataName, object value)
        {
            var args = new ImageFieldMergingArgs();
            Fill(args, field, dataSource, record, dataName, value);
            FieldMergingCallback?.ImageFieldMerging(args);
            if (!IsInDocument(field.Start)) return;
            var shape = args.Shape;
            if (shape == null)
            {
                var bytes = ImageBytes(args);
                if (bytes != null)
                {
                    shape = new Shape(field.Start.Document, ShapeType.Image) { Width = args.ImageWidth?.Value ?? -1, Height = args.ImageHeight?.Value ?? -1 };
                    shape.ImageData.ImageBytes = bytes;
                }
            }
            if (shape != null) field.Start.ParentNode.InsertBefore(shape, field.Start);
            field.Remove();
        }

        private static byte[] ImageBytes(ImageFieldMergingArgs args)
        {
            if (args.ImageStream is MemoryStream memory) return memory.ToArray();
            if (args.ImageStream != null)
            {
                using (var copy = new MemoryStream()) { args.ImageStream.CopyTo(copy); return copy.ToArray(); }
            }
            if (args.Image != null)
            {
                var data = new ImageData();
                data.SetImage(args.Image);
                return data.ImageBytes;
            }
            return args.FieldValue as byte[];
        }

        private void Cleanup(Document doc)
        {
            if ((CleanupOptions & MailMergeCleanupOptions.RemoveEmptyParagraphs) == 0) return;
            // This stub removes every empty paragraph outside a cell whose parent holds another
            // node, even one that was empty before the merge, unlike Aspose.Words, which removes
            // only paragraphs that held merge fields left with no data.
            foreach (Paragraph paragraph in doc.GetChildNodes(NodeType.Paragraph, true))
                if (!paragraph.HasChildNodes && !(paragraph.ParentNode is Cell) && paragraph.ParentNode.Count > 1) paragraph.Remove();
        }

        private sealed class DataTableSource : IMailMergeDataSource
        {
            private readonly DataTable m_table;
            private int m_row = -1;

            public DataTableSource(DataTable table) { m_table = table; }

            public string TableName => m_table.TableName;
            public bool MoveNext() => ++m_row < m_table.Rows.Count;
            /// <summary>
            /// No child source is ever given, so a region nested in a table's region is not filled
            /// from the DataSet's relations, unlike Aspose.Words, which fills nested regions
            /// through the set's DataRelations.
            /// </summary>
            public IMailMergeDataSource GetChildDataSource(string tableName) => null;

            public bool GetValue(string fieldName, out object fieldValue)
            {
                bool found = m_table.Columns.Contains(fieldName);
                fieldValue = found ? m_table.Rows[m_row][fieldName] : null;
                return found;
            }
        }

        private sealed class ValuesDataSource : IMailMergeDataSource
        {
            private readonly string[] m_names;
            private readonly object[] m_values;
            private bool m_read;

            public ValuesDataSource(string[] names, object[] values) { m_names = names; m_values = values; }

            public string TableName => string.Empty;
            public bool MoveNext() { var first = !m_read; m_read = true; return first; }
            public IMailMergeDataSource GetChildDataSource(string tableName) => null;

            public bool GetValue(string fieldName, out object fieldValue)
            {
                int i = Array.FindIndex(m_names, n => string.Equals(n, fieldName, StringComparison.OrdinalIgnoreCase));
                fieldValue = i < 0 ? null : m_values[i];
                return i >= 0;
            }
        }
    }
}
