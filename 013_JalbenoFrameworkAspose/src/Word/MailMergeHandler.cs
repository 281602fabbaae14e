/*
 * Expands repeating regions during mail merge. When a field whose name contains "tablestart"
 * merges, the handler scans the siblings after that field's paragraph for either a Table or a node
 * whose text contains "tablestop", and asks the factory for a converter named after the field. A
 * table is filled row by row by FillTable, and a tablestop paragraph range is copied once per
 * record by FillFakeTable2. Both fill content through FindMergeFields, which swaps each MERGEFIELD
 * for a plain run holding the converter's value, so the converter's MoveNext position decides
 * which record each copy shows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.MailMerging;
using Aspose.Words.Tables;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Framework.Aspose.Word
{
    public class MailMergeHandler : IFieldMergingCallback
    {
        private readonly IMailMergeRegionConverterFactory m_regionConverterFactory;

        public MailMergeHandler(IMailMergeRegionConverterFactory regionConverterFactory)
        {
            m_regionConverterFactory = regionConverterFactory;
        }

        /// <summary>
        /// The first MoveNext loads record one; with no records the table stays as it is. Each row
        /// is cloned before it is filled, so the clone keeps its merge fields. When any field got a
        /// value, the clone is appended and becomes the next template, since the loop re-reads
        /// Rows.Count. Example: with a header row without fields, one template row and three
        /// records, the template takes record 1, its clone takes record 2, that clone's clone takes
        /// record 3, and the fourth clone is removed when MoveNext returns false.
        /// </summary>
        private void FillTable(Table table, IConverter converter)
        {
            if (table != null)
            {
                if(!converter.MoveNext())
                {
                    return;
                }
                for (int i = 0; i <table.Rows.Count; i++)
                {
                    Row templateRow = table.Rows[i];
                    if (templateRow != null)
                    {
                        Row row = templateRow.Clone(true) as Row;
                        bool doAdd = false;
                        foreach (Cell cell in templateRow.Cells)
                        {
                            // A row counts as filled when GetValue reported true for at least one
                            // of its fields; a row without such fields is neither cloned nor moves
                            // the record on.
                            if (FindMergeFields(cell, converter))
                            {
                                doAdd = true;
                            }

                        }
                        if (doAdd)
                        {
                            table.Rows.Add(row);
                            if (!converter.MoveNext())
                            {
                                // The clone just appended has no record left to show, so it is
                                // dropped.
                                table.Rows.RemoveAt(table.Rows.Count - 1);
                            }
                        }
                    }
                }
            }
        }

        private void FillFakeTable(FieldEnd end, IConverter converter)
        {
            var paragraphParent = end.ParentNode;
            var nodeindex = 0;
            var rows = GetFakeTableNodes(ref paragraphParent, ref nodeindex, end, converter.FieldNamePrefix);

            List<Node> clonedRows = new List<Node>();

            for (int i = rows.Count - 1; i >= 0;i--)
            {
                clonedRows.Add(rows[i].Clone(true));
            }

            while (converter.MoveNext())
            {
                for (int j = 0; j < clonedRows.Count; j++)
                {
                    var clonedRow = clonedRows[j].Clone(true) as Paragraph;

                    FindMergeFields(clonedRow, converter);

                    
                    paragraphParent.GetChildNodes(NodeType.Any, false).Insert(nodeindex+1, clonedRow);
                }

                nodeindex += clonedRows.Count;
            }
        }

        /// <summary>
        /// Starting at the paragraph that holds the tablestart field's end, walks forward through
        /// siblings and adds each node, the start paragraph included. The walk stops at a node
        /// holding a field whose code contains the prefix without its last character followed by
        /// "tablestop"; that node is added too unless it is the last sibling. On return, nodeindex
        /// is the position of the last node examined inside parentParent, its parent, so callers
        /// can insert after it.
        /// </summary>
        private List<Node> GetFakeTableNodes(ref CompositeNode parentParent, ref int nodeindex, FieldEnd end, string name)
        {
            Console.WriteLine(Environment.NewLine+ Environment.NewLine+Environment.NewLine+Environment.NewLine+Environment.NewLine);
            
            var rows = new List<Node>();
            var findstop = true;


            var parentNode = end.ParentNode;
            NodeCollection nodes = parentNode.GetChildNodes(NodeType.FieldStart, true);
            while (findstop)
            {
                nodeindex = parentNode.ParentNode.IndexOf(parentNode);
                parentParent = parentNode.ParentNode;

                foreach (FieldStart fieldStart in nodes)
                {
                    Console.WriteLine(fieldStart.NextSibling.ToString(SaveFormat.Text));
                    var calculatedValue = string.Empty;

                    var startNode = fieldStart.NextSibling;
                    while (startNode.NodeType != NodeType.FieldSeparator)
                    {
                        calculatedValue += startNode.ToString(SaveFormat.Text);
                        startNode = startNode.NextSibling;
                    }

                    if (calculatedValue.ToLower().Contains(name.Left(name.Length - 1) + "tablestop"))
                    {
                        findstop = false;
                    }
                }

                if (parentNode.NextSibling == null)
                {
                    break;
                }
                rows.Add(parentNode);
                parentNode = (parentNode.NextSibling as CompositeNode);
                nodes = parentNode.GetChildNodes(NodeType.FieldStart, true);
            }

            return rows;
        }
        
        
        /// <summary>
        /// Replaces each MERGEFIELD under n with a plain run that carries the converter's value and
        /// the code's font, and returns true if GetValue returned true for any of them. Fields are
        /// handled from last to first, so removing a field's nodes leaves the positions of the
        /// earlier, still unvisited starts unchanged.
        /// </summary>
        private bool FindMergeFields(CompositeNode n, IConverter converter)
        {
            var retVal = false;

            NodeCollection nodes = n.GetChildNodes(NodeType.FieldStart, true);

            if (nodes.Count > 0)
            {
                for (int i = nodes.Count-1; i >=0; i--)
                {
                    var fieldStart = nodes[i] as FieldStart;

                    if (fieldStart.FieldType == FieldType.FieldMergeField)
                    {
                        //Selecting the full field (Name+parameters+calculations+...)
                        Node startNode;
                        var calculatedValue = string.Empty;
                        startNode = fieldStart.NextSibling;
                        while (startNode.NodeType != NodeType.FieldSeparator)
                        {
                            calculatedValue += startNode.ToString(SaveFormat.Text);
                            startNode = startNode.NextSibling;
                        }
                        // Example: " MERGEFIELD Customer \* MERGEFORMAT " becomes "Customer \*
                        // MERGEFORMAT", and the name below is "Customer". The field is skipped
                        // when this stripped code equals the trimmed text of the first node after
                        // the start on its own.
                        calculatedValue = calculatedValue.Replace("MERGEFIELD", "").Trim();
                        //Checking if the field is a merged field was already calculated
                        if (calculatedValue != fieldStart.NextSibling.ToString(SaveFormat.Text).Trim())
                        {
                            Run run = new Run(fieldStart.Document);
                            

                            // The field name is the text before the first space; a code with no
                            // space is the name itself.
                            var fieldName = calculatedValue.IndexOf(' ') < 0 ? calculatedValue : calculatedValue.Substring(0, calculatedValue.IndexOf(' '));

                            //Rimuovo i campi presenti in mezzo tra il fieldstart e fieldseparator
                            while (fieldStart.NextSibling.NodeType != NodeType.FieldSeparator)
                            {
                                // Each code run's font is copied onto the new run in turn, so the
                                // formatting of the last run is what remains.
                                if (fieldStart.NextSibling.NodeType == NodeType.Run)
                                {
                                    var oldRun = fieldStart.NextSibling as Run;
                                    CopyFont(run, oldRun);
                                }
                                fieldStart.NextSibling.Remove();
                            }

                            // Removes the separator, then the result nodes up to the FieldEnd,
                            // then the end itself, so only the start is left as an anchor for the
                            // new run.
                            fieldStart.NextSibling.Remove();
                            while (fieldStart.NextSibling != null && fieldStart.NextSibling.NodeType != NodeType.FieldEnd)
                            {
                                fieldStart.NextSibling.Remove();
                            }
                            if (fieldStart.NextSibling != null)
                            {
                                fieldStart.NextSibling.Remove();
                            }
                            // The converter reads the value from its current record; the run goes
                            // right after the start, which is then removed.
                            retVal |= converter.GetValue(fieldName, out var value);
                            run.Text = value;
                            fieldStart.ParentParagraph.InsertAfter(run, fieldStart);

                            fieldStart.Remove();
                        }
                    }

                }
            }

            return retVal;
        }

        /// <summary>
        /// Copies the listed Font properties one by one from oldRun onto newRun.
        /// </summary>
        private void CopyFont(Run newRun, Run oldRun)
        {
            newRun.Font.AllCaps = oldRun.Font.AllCaps;
            newRun.Font.Bidi = oldRun.Font.Bidi;
            newRun.Font.Bold = oldRun.Font.Bold;
            newRun.Font.BoldBi = oldRun.Font.BoldBi;
            newRun.Font.Color = oldRun.Font.Color;
            newRun.Font.ComplexScript = oldRun.Font.ComplexScript;
            newRun.Font.DoubleStrikeThrough = oldRun.Font.DoubleStrikeThrough;
            newRun.Font.Emboss = oldRun.Font.Emboss;
            newRun.Font.Engrave = oldRun.Font.Engrave;
            newRun.Font.Hidden = oldRun.Font.Hidden;
            newRun.Font.HighlightColor = oldRun.Font.HighlightColor;
            newRun.Font.Italic = oldRun.Font.Italic;
            newRun.Font.ItalicBi = oldRun.Font.ItalicBi;
            newRun.Font.Kerning = oldRun.Font.Kerning;
            newRun.Font.LocaleId = oldRun.Font.LocaleId;
            newRun.Font.LocaleIdBi = oldRun.Font.LocaleIdBi;
            newRun.Font.LocaleIdFarEast = oldRun.Font.LocaleIdFarEast;
            newRun.Font.Name = oldRun.Font.Name;
            newRun.Font.NameAscii = oldRun.Font.NameAscii;
            newRun.Font.NameBi = oldRun.Font.NameBi;
            newRun.Font.NameFarEast = oldRun.Font.NameFarEast;
            newRun.Font.NameOther = oldRun.Font.NameOther;
            newRun.Font.NoProofing = oldRun.Font.NoProofing;
            newRun.Font.Outline = oldRun.Font.Outline;
            newRun.Font.Position = oldRun.Font.Position;
            newRun.Font.Scaling = oldRun.Font.Scaling;
            newRun.Font.Shadow = oldRun.Font.Shadow;
            newRun.Font.Size = oldRun.Font.Size;
            newRun.Font.SizeBi = oldRun.Font.SizeBi;
            newRun.Font.SmallCaps = oldRun.Font.SmallCaps;
            newRun.Font.Spacing = oldRun.Font.Spacing;
            newRun.Font.StrikeThrough = oldRun.Font.StrikeThrough;
            newRun.Font.Style = oldRun.Font.Style;
            newRun.Font.StyleIdentifier = oldRun.Font.StyleIdentifier;
            newRun.Font.StyleName = oldRun.Font.StyleName;
            newRun.Font.Subscript = oldRun.Font.Subscript;
            newRun.Font.Superscript = oldRun.Font.Superscript;
            newRun.Font.TextEffect = oldRun.Font.TextEffect;
            newRun.Font.Underline = oldRun.Font.Underline;
            newRun.Font.UnderlineColor = oldRun.Font.UnderlineColor;
        }

        /// <summary>
        /// rows holds the region's nodes in place, and clonedRows holds unfilled copies taken
        /// before any filling. The first record fills the original nodes; each later record inserts
        /// fresh copies after nodeindex, moving it along, and then fills them. Example: a region at
        /// positions 5 to 7 gives nodeindex 7, so record 2 goes to positions 8 to 10 and record 3
        /// to 11 to 13. With no records the region keeps its unfilled fields.
        /// </summary>
        private void FillFakeTable2(FieldEnd end, IConverter converter)
        {
            var paragraphParent = end.ParentNode;
            int nodeindex = 0;
            var rows = GetFakeTableNodes(ref paragraphParent, ref nodeindex,  end, converter.FieldNamePrefix);

            List<Node> clonedRows = new List<Node>();
            for (int i = 0; i < rows.Count; i++)
            {
                clonedRows.Add(rows[i].Clone(true));
            }
           
            while (converter.MoveNext())
            {
                if(rows.Count==0)
                {
                    for(int i=0; i< clonedRows.Count;i++)
                    {
                        rows.Add(clonedRows[i].Clone(true));
                        paragraphParent.GetChildNodes(NodeType.Any, false).Insert(++nodeindex, rows[i]);
                    }
                    
                }
                //Devo sostituire tutte le voci del field presente in row
                for (int j = 0; j < rows.Count; j++)
                {
                    var clonedRow = rows[j] as CompositeNode;
                    FindMergeFields(clonedRow, converter);
                }
                // Emptying rows makes the next record build its nodes from clonedRows.
                rows.Clear();
            }
        }

        public void FieldMerging(FieldMergingArgs args)
        {
            // Only fields whose name contains "tablestart" in any case are handled. The region
            // name is the lowercased field name with that text removed, so "OrdersTableStart"
            // gives "orders".
            if (args.DocumentFieldName.Contains("tablestart", StringComparison.OrdinalIgnoreCase))
            {
                //sostituiamo alcune parti del documento con
                //dati estratti da db in base ad esempio ad una
                //chiave, contenuta nel documento come testo [chiave]
                var name = args.DocumentFieldName.ToLower().Replace("tablestart", "");
                if (args.Field.End.ParentNode == null)
                {
                    return;
                }
                // Scans forward from the node after the field end's paragraph. A Table ends the
                // search with found false, a node whose text contains "tablestop" ends it with
                // found true, and running out of siblings throws.
                var node = args.Field.End.ParentNode.NextSibling;
                bool found = false;
                while (!(node is Table) && !found)
                {
                    if (node == null)
                    {
                        throw new ApplicationException("TableStop missing for " + args.DocumentFieldName);
                    }
                    found = node.GetText().Contains("tablestop", StringComparison.OrdinalIgnoreCase);
                    if (!found)
                    {
                        node = node.NextSibling;
                    }
                }
                // A null converter leaves the region unchanged.
                var converter = m_regionConverterFactory.CreateConverter(name);
                if (converter != null)
                {
                    if (!found)
                    {
                        var table = node as Table;
                        FillTable(table, converter);
                    }
                    else
                    {
                        var end = args.Field.End;
                        FillFakeTable2(end, converter);
                    }
                }
            }
        }

        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
        }
    }
}
