/*
 * Appends a table model to the end of an Aspose.Words document through a DocumentBuilder, building
 * one Word row per model row and one Word cell per visited model cell. Each cell gets width,
 * padding, shading, borders, orientation and keep-together settings. Its content comes either from
 * plain text split into paragraphs or from child elements rendered through RendererFactory. Sized
 * text elements become text boxes, other elements become inline paragraphs, and nested tables
 * recurse through AddTableAtCurrentPosition with their own builder. When any column asks for a
 * sum, a sum row is added to the model before building and removed from the model afterwards.
 * Heading rows and vertical merges are set only after the table is closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;
using HeightRule = Jalbeno.Framework.Document.HeightRule;
using HorizontalAlignment = Aspose.Words.Drawing.HorizontalAlignment;
using TextOrientation = Aspose.Words.TextOrientation;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer;

internal class TableElementRenderer : ITableElementRenderer
{
    /// <summary>
    /// Target document; every builder, paragraph and shape made in this class belongs to it.
    /// </summary>
    private readonly global::Aspose.Words.Document m_doc;

    public TableElementRenderer(global::Aspose.Words.Document doc) { m_doc = doc; }

    #region IElementRenderer Members

    /// <summary>
    /// Rejects anything but a TableElement and appends any sum row to the model. It then builds the
    /// table at the document end and drops the empty paragraph left where the builder stops.
    /// </summary>
    public void Render(IElement element) {
        if (element is not TableElement) throw new ArgumentException("element ist nicht vom Typ TableElement");
        // One factory per Render call, bound to the same document and handed down to render the
        // child elements of cells.
        var rendererFact = new RendererFactory(m_doc);

        var tableElement = (TableElement)element;

        var addSums = AddSumRow(tableElement);

        var builder = new DocumentBuilder(m_doc);
        builder.MoveToDocumentEnd();

        // The check runs after AddSumRow, so a model that received a sum row is not treated as
        // empty here.
        if (tableElement.Rows.Count == 0) return;

        AddTableAtCurrentPosition(builder, tableElement, rendererFact, addSums);


        // Only a blank or whitespace-only paragraph is removed; a paragraph with text at the
        // builder position stays.
        if (builder.CurrentParagraph != null && builder.CurrentParagraph.ToString(SaveFormat.Text).Trim() == "")
            builder.CurrentParagraph.Remove();
    }

    #endregion

    /// <summary>
    /// Shared by top-level and nested tables: the builder must already sit where the table belongs,
    /// and the model's Cells list must hold one entry per grid column so stepping by ColSpan lands
    /// on real cells.
    /// </summary>
    private void AddTableAtCurrentPosition(DocumentBuilder builder, TableElement tableElement, RendererFactory renderFact, bool addSums) {
        var columnWidthCalculator = new AsposeColumnWidthCalculator(tableElement);
        // Records every row-spanning cell that has already received content, so that later rows
        // reusing the same CellElement get an empty Word cell instead of a second copy.
        var rowspanCells = new HashSet<CellElement>();

        var wordtable = builder.StartTable();

        Paragraph paragraph = null;
        // When the new table directly follows another table, a 1-point paragraph is placed between
        // them so the two are not treated as one table. It is taken out again at the end.
        if (wordtable.PreviousSibling?.NodeType == NodeType.Table) {
            paragraph = new Paragraph(builder.Document);
            paragraph.ParagraphBreakFont.Size = 1;
            wordtable.ParentNode.InsertBefore(paragraph, wordtable);
        }

        for (var i = 0; i < tableElement.Rows.Count; i++) {
            // Rows of a row group stay together and chain to the next row, except the group's last
            // row, which does not keep with the next.
            var isPartOfRowGroup = IsPartOfRowGroup(tableElement, i, out var isLast);
            var tsRow = tableElement.Rows[i];
            // A row may split across pages only if one of its cells holds a nested table (see the
            // AllowBreakAcrossPages assignment below).
            var breakAcross = tableElement.Rows[i].Cells.SelectMany(c => c.ChildElements).OfType<TableElement>().Any();
            var colIndex = 0;
            // Example: cells with ColSpan 2, 1 visit list indexes 0 and 2, giving two Word cells,
            // the first one two columns wide.
            while (colIndex < tsRow.Cells.Count) {
                var tsCell = tsRow.Cells[colIndex];
                colIndex += tsCell.ColSpan;
                var width = columnWidthCalculator.GetCellWidth(tsCell.ColIndex, tsCell.ColSpan);
                var cell = builder.InsertCell();
                builder.ParagraphFormat.KeepTogether = isPartOfRowGroup;
                builder.ParagraphFormat.KeepWithNext = isPartOfRowGroup && !isLast;
                // Auto-width columns skip the width assignment, so the builder's CellFormat keeps
                // whatever width it already holds.
                if (!tsCell.Col.ColAutoWidth) {
                    builder.CellFormat.Width = width;
                    builder.CellFormat.WrapText = true;
                }


                foreach (var tabstop in tsCell.Tabstops) builder.ParagraphFormat.TabStops.Add(WordTools.CreateTabStop(tabstop));

                builder.CellFormat.Shading.BackgroundPatternColor = tsCell.Format.BackColor;
                builder.CellFormat.VerticalAlignment = ConvertVAlignToVerticalCellAlignment(tsCell.Format.VerticalAlignment);
                builder.ParagraphFormat.Alignment = WordTools.TSFormatAlignToParagraphAlign(tsCell.Format.HorizontalAlignment);
                // Orientation must be set before SetCellMargins, which reads it to rotate the
                // padding.
                builder.CellFormat.Orientation = GetOrientationByTextAngle(tsCell);

                SetCellMargins(builder, tableElement, tsCell);

                builder.CellFormat.Shading.Texture = GetCellPattern(tsCell.Pattern);
                // Any pattern other than None draws its lines in light gray over the background
                // color.
                if (tsCell.Pattern != Patterns.None) builder.CellFormat.Shading.ForegroundPatternColor = Color.LightGray;
                builder.CellFormat.FitText = tsCell.Format.FitText;

                ApplyCellBorders(tsCell, builder);
                // The Word cell was already inserted above, so a repeated spanning cell still
                // occupies its grid slot; ApplyRowSpanMerges later merges it with the cell above.
                if (tsCell.RowSpan > 1) {
                    if (rowspanCells.Contains(tsCell))
                        continue;
                    rowspanCells.Add(tsCell);
                }

                FillCell(renderFact, tableElement, builder, tsCell, cell);
            }

            // Model heights are in millimetres and converted to points. ExactlyByValue maps to a
            // fixed height, Auto to a minimum height, and AtLeastMinHeight to Word's automatic
            // height with zero. Any other value throws.
            switch (tsRow.RowHeightRule) {
                case HeightRule.ExactlyByValue:
                    builder.RowFormat.Height = ts_Convert.MillimetersToPoint(tsRow.RowHeight);
                    builder.RowFormat.HeightRule = global::Aspose.Words.HeightRule.Exactly;
                    break;
                case HeightRule.Auto:
                    builder.RowFormat.Height = ts_Convert.MillimetersToPoint(tsRow.RowHeight);
                    builder.RowFormat.HeightRule = global::Aspose.Words.HeightRule.AtLeast;
                    break;
                case HeightRule.AtLeastMinHeight:
                    builder.RowFormat.Height = 0;
                    builder.RowFormat.HeightRule = global::Aspose.Words.HeightRule.Auto;
                    break;
                default: throw new ArgumentOutOfRangeException();
            }

            builder.RowFormat.AllowBreakAcrossPages = breakAcross;

            builder.EndRow();
        }

        // The sum row remains in the Word table but is taken off the model, so the model looks as
        // it did before rendering.
        if (addSums) tableElement.Rows[tableElement.Rows.Count - 1].Remove();

        // Heading rows repeat on each page; HeaderRowCount must not exceed the number of rows
        // built.
        for (var i = 0; i < tableElement.HeaderRowCount; i++) wordtable.Rows[i].RowFormat.HeadingFormat = true;
        builder.EndTable();
        // Auto-fit is switched off only for tables with more than one row; the fixed-column-width
        // fit below runs for every table.
        if (wordtable.Rows.Count > 1) wordtable.AllowAutoFit = false;

        wordtable.AutoFit(AutoFitBehavior.FixedColumnWidths);

        // Merges need the finished Word table, because they address cells by the row and cell
        // index produced above.
        ApplyRowSpanMerges(tableElement, wordtable);

        // The page layout is recalculated before and after removing the separator paragraph.
        if (paragraph != null) {
            m_doc.UpdatePageLayout();
            paragraph.Remove();
            m_doc.UpdatePageLayout();
        }
    }

    /// <summary>
    /// Negative margins mean "use the default": top and left become 1, bottom and right 0. Only the
    /// exact value -1 is then changed further by alignment, and finally the four paddings are
    /// rotated for vertical text. Example: all -1, right- and bottom-aligned, horizontal text gives
    /// top 0, left 0, bottom 1, right 2.
    /// </summary>
    private static void SetCellMargins(DocumentBuilder builder, TableElement tableElement, CellElement cell) {
        builder.CellFormat.TopPadding = tableElement.CellMargings.Top < 0 ? 1 : tableElement.CellMargings.Top;
        builder.CellFormat.LeftPadding = tableElement.CellMargings.Left < 0 ? 1 : tableElement.CellMargings.Left;
        builder.CellFormat.BottomPadding = tableElement.CellMargings.Bottom < 0 ? 0 : tableElement.CellMargings.Bottom;
        builder.CellFormat.RightPadding = tableElement.CellMargings.Right < 0 ? 0 : tableElement.CellMargings.Right;


        if (cell.Format.HorizontalAlignment == HAlign.Right) {
            if (tableElement.CellMargings.Right == -1)
                builder.CellFormat.RightPadding = 2;
            if (tableElement.CellMargings.Left == -1)
                builder.CellFormat.LeftPadding = 0;
        } else if (cell.Format.HorizontalAlignment == HAlign.Middle) {
            if (tableElement.CellMargings.Right == -1)
                builder.CellFormat.RightPadding = 0;
            if (tableElement.CellMargings.Left == -1)
                builder.CellFormat.LeftPadding = 0;
        }

        if (cell.Format.VerticalAlignment == VAlign.Bottom) {
            if (tableElement.CellMargings.Bottom == -1)
                builder.CellFormat.BottomPadding = 1;
            if (tableElement.CellMargings.Top == -1)
                builder.CellFormat.TopPadding = 0;
        } else if (cell.Format.VerticalAlignment == VAlign.Middle) {
            if (tableElement.CellMargings.Bottom == -1)
                builder.CellFormat.BottomPadding = 0;
            if (tableElement.CellMargings.Top == -1)
                builder.CellFormat.TopPadding = 0;
        }

        // Paddings follow the rotated text. Example: Upward with top 0, left 0, bottom 1, right 2
        // becomes top 2, left 0, bottom 0, right 1.
        if (builder.CellFormat.Orientation != TextOrientation.Horizontal) {
            var top = builder.CellFormat.TopPadding;
            var left = builder.CellFormat.LeftPadding;
            var right = builder.CellFormat.RightPadding;
            var bottom = builder.CellFormat.BottomPadding;

            if (builder.CellFormat.Orientation == TextOrientation.Upward) {
                builder.CellFormat.TopPadding = right;
                builder.CellFormat.LeftPadding = top;
                builder.CellFormat.BottomPadding = left;
                builder.CellFormat.RightPadding = bottom;
            } else if (builder.CellFormat.Orientation == TextOrientation.Downward) {
                builder.CellFormat.TopPadding = left;
                builder.CellFormat.LeftPadding = bottom;
                builder.CellFormat.BottomPadding = right;
                builder.CellFormat.RightPadding = top;
            }
        }
    }

    /// <summary>
    /// ThinHorizontal maps to the down-diagonal texture and ThinVertical to the up-diagonal
    /// texture; any other pattern throws.
    /// </summary>
    private TextureIndex GetCellPattern(Patterns pattern) {
        switch (pattern) {
            case Patterns.ThinHorizontal: return TextureIndex.TextureDiagonalDown;
            case Patterns.ThinVertical: return TextureIndex.TextureDiagonalUp;
            case Patterns.None: return TextureIndex.TextureNone;
            default: throw new ArgumentOutOfRangeException(nameof(pattern), pattern, null);
        }
    }

    /// <summary>
    /// Walks the model exactly like the build loop, stepping the model index by ColSpan and the
    /// Word cell index by one, so both indexes point at the same cell. A spanning cell's first
    /// occurrence starts a vertical merge and later occurrences continue it.
    /// </summary>
    private static void ApplyRowSpanMerges(TableElement tableElement, Table table) {
        var rowspanCells = new HashSet<CellElement>();
        foreach (RowElement tsRow in tableElement.Rows) {
            var tableColIndex = 0;
            var wordpTableColIndex = 0;

            while (tableColIndex < tsRow.Cells.Count) {
                var cell = tsRow.Cells[tableColIndex];
                if (cell.RowSpan > 1)
                    if (rowspanCells.Contains(cell))
                        table.Rows[tsRow.Index].Cells[wordpTableColIndex].CellFormat.VerticalMerge = CellMerge.Previous;
                    else {
                        // wenn rowspan>1 und diese Zelle noch nicht vorher gemacht wurde dann an rowSpanCells dranhaengen
                        table.Rows[tsRow.Index].Cells[wordpTableColIndex].CellFormat.VerticalMerge = CellMerge.First;
                        rowspanCells.Add(cell);
                    }

                tableColIndex += cell.ColSpan;
                wordpTableColIndex += 1;
            }
        }
    }

    /// <summary>
    /// Uses the first row group whose range covers the index. Example: StartIndex 3 and Length 2
    /// cover rows 3 and 4, and index 4 sets isLast.
    /// </summary>
    private bool IsPartOfRowGroup(TableElement tableElement, int index, out bool isLast) {
        isLast = false;
        if (tableElement.RowGroups.Count <= 0) return false;

        var rowGroup = tableElement.RowGroups.FirstOrDefault(rg => rg.StartIndex <= index && index < rg.StartIndex + rg.Length);
        if (rowGroup == null) return false;

        isLast = index == rowGroup.StartIndex + rowGroup.Length - 1;
        return true;
    }

    /// <summary>
    /// Only the sign of the angle matters: positive turns text upward, negative downward, and zero
    /// keeps it horizontal.
    /// </summary>
    private static TextOrientation GetOrientationByTextAngle(CellElement cell) {
        if (cell.TextAngle > 0) return TextOrientation.Upward;
        if (cell.TextAngle < 0) return TextOrientation.Downward;
        return TextOrientation.Horizontal;
    }

    /// <summary>
    /// A cell with child elements is rendered from them; otherwise its text is written line by
    /// line, with all lines but the last ending in a new paragraph.
    /// </summary>
    private void FillCell(RendererFactory renderFact, TableElement table, DocumentBuilder builder, CellElement cell, Cell wordc) {
        if (cell.ChildElements != null && cell.ChildElements.Count > 0) {
            FillCellWithElements(renderFact, cell, wordc, builder);
        } else {
            // Replace all newlines with the system specific newline.
            var lines = cell.Text.Replace(@"\n", Environment.NewLine).Replace(@"\v", ControlChar.LineBreak).Replace(@"\t", ControlChar.Tab).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            for (var n = 0; n < lines.Length; n++) {
                var line = lines[n];
                builder.ParagraphFormat.Shading.BackgroundPatternColor = cell.Format.BackColor;
                // Empty lines set the font on the paragraph mark of the cell's first paragraph
                // instead of the builder font, and an empty last line writes nothing.
                if (line != string.Empty) {
                    RendererFactory.FontToAsposeWordFont(builder.Font, cell.Format, table.Doc, false);
                    if (n < lines.Length - 1) builder.Writeln(line);
                    else builder.Write(line);
                } else {
                    RendererFactory.FontToAsposeWordFont(wordc.FirstParagraph.ParagraphBreakFont, cell.Format, table.Doc, false);
                    if (n < lines.Length - 1) builder.Writeln(line);
                }
            }
        }
    }

    /// <summary>
    /// Clears the cell's direct children, then adds text boxes, inline elements and nested tables
    /// in that order. Tab stops are then copied to every paragraph, and the builder is moved back
    /// into the cell so the outer loop can keep inserting cells.
    /// </summary>
    private void FillCellWithElements(RendererFactory renderFact, CellElement tsDocumentCell, Cell asposeCell, DocumentBuilder builder) {
        asposeCell.GetChildNodes(NodeType.Any, false).Clear();


        // texts and images with size => not inline
        var textElementsWithSize = GetTextElementsWithSize(tsDocumentCell);
        AddShapes(renderFact, tsDocumentCell, asposeCell, textElementsWithSize);


        // text and image elements without size => inline
        var elementsWithoutSize = tsDocumentCell.ChildElements.Except(textElementsWithSize);
        // Sized text elements are already in text boxes; tables are skipped inside
        // AddTextAndImageElements and added by AddTables.
        AddTextAndImageElements(renderFact, asposeCell, elementsWithoutSize);

        // table-elements
        var tableElements = GetTableElements(tsDocumentCell);
        AddTables(renderFact, asposeCell, tableElements);

        foreach (var paragraph in asposeCell.Paragraphs)
        foreach (var tabstop in tsDocumentCell.Tabstops)
            paragraph.ParagraphFormat.TabStops.Add(WordTools.CreateTabStop(tabstop));

        builder.MoveTo(asposeCell.LastParagraph);
    }

    /// <summary>
    /// The open paragraph is carried from one element to the next, so runs from consecutive
    /// elements share a paragraph until a full paragraph node arrives.
    /// </summary>
    private void AddTextAndImageElements(RendererFactory renderFact, Cell wordc, IEnumerable<IElement> elementsWithoutSize) {
        Paragraph paragraph = null;
        foreach (var ele in elementsWithoutSize)
            if (ele is not TableElement)
                paragraph = AddAndSplitParagraph(renderFact, wordc, ele, paragraph);
    }

    /// <summary>
    /// Each nested table gets its own sum row, zero top and left padding on the host cell, and a
    /// fresh paragraph with its own builder. The outer builder stays inside the table being built.
    /// </summary>
    private void AddTables(RendererFactory renderFact, Cell wordc, List<TableElement> tableElements) {
        foreach (var tableElement in tableElements) {
            var addSums = AddSumRow(tableElement);

            wordc.CellFormat.TopPadding = 0;
            wordc.CellFormat.LeftPadding = 0;

            // wordc hat keine leere Paragraph am Anfang.
            var paragraph = new Paragraph(m_doc);
            wordc.GetChildNodes(NodeType.Any, false).Add(paragraph);

            var builder = new DocumentBuilder(m_doc);
            builder.MoveTo(paragraph);
            AddTableAtCurrentPosition(builder, tableElement, renderFact, addSums);
        }
    }

    private static List<TableElement> GetTableElements(CellElement cell) {
        var tableElements = from t in cell.ChildElements.OfType<TableElement>() where t.Rows.Count > 0 select t;
        return tableElements as List<TableElement> ?? tableElements.ToList();
    }

    /// <summary>
    /// Each sized text element becomes a borderless text box with zero internal margins. Its size
    /// and position are converted from millimetres to points. Its alignment comes from the element,
    /// or from the cell when the element's alignment is Unset.
    /// </summary>
    private void AddShapes(RendererFactory renderFact, CellElement cell, Cell wordc, List<TextElement> textElementsWithSize) {
        foreach (var text in textElementsWithSize) {
            Paragraph paragraph = null;
            var shape = new Shape(m_doc, ShapeType.TextBox);

            foreach (var ele in text.ChildElements) {
                // Child nodes are rendered straight into the shape, and the alignment of each
                // returned paragraph is overwritten with the text element's alignment.
                paragraph = AddAndSplitParagraph(renderFact, shape, ele, paragraph);
                paragraph.ParagraphFormat.Alignment = WordTools.TSFormatAlignToParagraphAlign(text.Format.HorizontalAlignment);
            }

            shape.Width = ts_Convert.MillimetersToPoint((double)text.Size.Width);
            shape.Height = ts_Convert.MillimetersToPoint((double)text.Size.Height);
            shape.Left = ts_Convert.MillimetersToPoint((double)text.Position.X);
            shape.Top = ts_Convert.MillimetersToPoint((double)text.Position.Y);
            shape.TextBox.InternalMarginBottom = 0;
            shape.TextBox.InternalMarginTop = 0;
            shape.TextBox.InternalMarginLeft = 0;
            shape.TextBox.InternalMarginRight = 0;
            shape.HorizontalAlignment = text.Format.HorizontalAlignment == HAlign.Unset ? GetHAlign(cell.Format.HorizontalAlignment) : GetHAlign(text.Format.HorizontalAlignment);
            wordc.CellFormat.TopPadding = 0;
            wordc.CellFormat.LeftPadding = 0;


            // No fill is drawn when the back color matches Color.Empty; any other color fills the
            // box.
            if (text.Format.BackColor.ARGBEquals(Color.Empty)) shape.Filled = false;
            else shape.FillColor = text.Format.BackColor;
            shape.Stroke.On = false;
            // A paragraph is appended per shape, but every shape is anchored in the cell's first
            // paragraph.
            wordc.GetChildNodes(NodeType.Any, false).Add(new Paragraph(m_doc));
            wordc.FirstParagraph.AppendChild(shape);
        }
    }

    private static List<TextElement> GetTextElementsWithSize(CellElement cell) {
        // Only the height decides whether a text element is "sized"; the width is not checked.
        var textElementsWithSize = from a in cell.ChildElements.OfType<TextElement>() where a.Size.Height > 0 select a;
        return textElementsWithSize as List<TextElement> ?? textElementsWithSize.ToList();
    }

    /// <summary>
    /// Right and Middle map to right and center; every other value, Unset included, falls back to
    /// left.
    /// </summary>
    private HorizontalAlignment GetHAlign(HAlign horizontalAlignment) {
        switch (horizontalAlignment) {
            case HAlign.Right: return HorizontalAlignment.Right;
            case HAlign.Middle: return HorizontalAlignment.Center;
        }

        return HorizontalAlignment.Left;
    }

    /// <summary>
    /// Hanging indent: the left indent equals the converted indention and the first line is pulled
    /// back by the same amount, so the first line starts at the margin.
    /// </summary>
    private void SetIndention(Paragraph paragraph, IElement element) {
        var indention = ts_Convert.MillimetersToPoint(element.Format.Indention);
        paragraph.ParagraphFormat.FirstLineIndent = -indention;
        paragraph.ParagraphFormat.LeftIndent = indention;
    }

    /// <summary>
    /// Renders the element and moves its nodes into parentNode. Whole paragraphs are added as they
    /// are and close the open paragraph. Runs and shapes go into the open paragraph, which is
    /// created when missing. The paragraph still open is returned for the next element.
    /// </summary>
    private Paragraph AddAndSplitParagraph(RendererFactory renderFact, CompositeNode parentNode, IElement ele, Paragraph tmpPara) {
        var elementRenderer = renderFact.GetRenderer(ele.Renderer);

        elementRenderer.Render(ele);
        var renderer = elementRenderer as IAsposeWordRenderer;
        // Renderers that do not expose Aspose nodes add nothing, and the open paragraph stays
        // open.
        if (renderer == null) return tmpPara;

        foreach (var tmpCell in renderer.GetNodes())
            if (tmpCell is Paragraph) {
                SetIndention((Paragraph)tmpCell, ele);
                parentNode.GetChildNodes(NodeType.Any, false).Add(tmpCell);
                tmpPara = null;
            } else if (tmpCell is Run tmpRun) {
                if (tmpPara == null) {
                    tmpPara = new Paragraph(m_doc);
                    SetIndention(tmpPara, ele);
                    tmpPara.ParagraphFormat.Alignment = WordTools.TSFormatAlignToParagraphAlign(ele.Format.HorizontalAlignment);
                    parentNode.GetChildNodes(NodeType.Any, false).Add(tmpPara);
                }

                WordTools.SetWordFontFont(tmpPara.ParagraphBreakFont, ele.Format.Font);

                // Example: a run "A", NewLine, "B" puts "A" into the open paragraph, starts a new
                // paragraph holding "B", and that new paragraph is returned.
                var lines = tmpRun.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                for (var i = 0; i < lines.Length - 1; i++) {
                    var clonedRun = (Run)tmpRun.Clone(true);
                    clonedRun.Text = lines[i];
                    // Shading is applied only to paragraphs closed by a line break, and only when
                    // the element's back color is not white.
                    if (!ele.Format.BackColor.ARGBEquals(Color.White)) tmpPara.ParagraphFormat.Shading.BackgroundPatternColor = ele.Format.BackColor;

                    tmpPara.GetChildNodes(NodeType.Any, false).Add(clonedRun);

                    tmpPara = new Paragraph(m_doc);
                    SetIndention(tmpPara, ele);
                    tmpPara.ParagraphFormat.Alignment = WordTools.TSFormatAlignToParagraphAlign(ele.Format.HorizontalAlignment);
                    parentNode.GetChildNodes(NodeType.Any, false).Add(tmpPara);
                }

                var clonedRun2 = (Run)tmpRun.Clone(true);
                clonedRun2.Text = lines[lines.Length - 1];
                tmpPara.GetChildNodes(NodeType.Any, false).Add(clonedRun2);
            } else if (tmpCell is Shape tmpShape) {
                if (tmpPara == null) {
                    tmpPara = new Paragraph(m_doc);
                    SetIndention(tmpPara, ele);
                    tmpPara.ParagraphFormat.Alignment = WordTools.TSFormatAlignToParagraphAlign(ele.Format.HorizontalAlignment);
                    parentNode.GetChildNodes(NodeType.Any, false).Add(tmpPara);
                }

                tmpPara.GetChildNodes(NodeType.Any, false).Add(tmpShape);
                // Positions the shape horizontally relative to the character it follows in the
                // line.
                tmpShape.RelativeHorizontalPosition = RelativeHorizontalPosition.Character;
            }

        return tmpPara;
    }

    /// <summary>
    /// Appends one row to the model when any column has WithSum, and fills only the summed columns
    /// with the column's format and Sum. Returning true tells the caller to remove that row after
    /// building; every entry in Cols must be a ColElement for the cast.
    /// </summary>
    private static bool AddSumRow(TableElement table) {
        if (!table.Cols.Any(col => ((ColElement)col).WithSum))
            return false;

        foreach (var cell in table.AddNewRow().Cells)
            if (cell.Col.WithSum) {
                cell.Format = cell.Col.Format;
                cell.Value = cell.Col.Sum;
            }

        return true;
    }

    /// <summary>
    /// Unset and any value not listed fall back to top alignment.
    /// </summary>
    private static CellVerticalAlignment ConvertVAlignToVerticalCellAlignment(VAlign valign) {
        switch (valign) {
            case VAlign.Unset:
            case VAlign.Top: return CellVerticalAlignment.Top;
            case VAlign.Middle: return CellVerticalAlignment.Center;
            case VAlign.Bottom: return CellVerticalAlignment.Bottom;
        }

        return CellVerticalAlignment.Top;
    }

    /// <summary>
    /// For each side, the table's outer border wins when the cell lies on that edge of the table
    /// and that outer border's style is not None; otherwise the cell's own border is used. Widths
    /// go from millimetres to points.
    /// </summary>
    private static void ApplyCellBorders(CellElement cell, DocumentBuilder db) {
        if (cell.ColIndex == 0 && cell.Row.Table.Format.Border.Left.BorderStyle != TsBorder.TsBorderStyle.None) {
            db.CellFormat.Borders.Left.Color = cell.Row.Table.Format.Border.Left.Color;
            db.CellFormat.Borders.Left.LineWidth = ts_Convert.MillimetersToPoint(cell.Row.Table.Format.Border.Left.Width);
            db.CellFormat.Borders.Left.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Row.Table.Format.Border.Left.BorderStyle);
        } else {
            db.CellFormat.Borders.Left.Color = cell.Format.Border.Left.Color;
            db.CellFormat.Borders.Left.LineWidth = ts_Convert.MillimetersToPoint(cell.Format.Border.Left.Width);
            db.CellFormat.Borders.Left.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Format.Border.Left.BorderStyle);
        }

        if (cell.ColIndex + cell.ColSpan == cell.Row.Cells.Count && cell.Row.Table.Format.Border.Right.BorderStyle != TsBorder.TsBorderStyle.None) {
            db.CellFormat.Borders.Right.Color = cell.Row.Table.Format.Border.Right.Color;
            db.CellFormat.Borders.Right.LineWidth = ts_Convert.MillimetersToPoint(cell.Row.Table.Format.Border.Right.Width);
            db.CellFormat.Borders.Right.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Row.Table.Format.Border.Right.BorderStyle);
        } else {
            db.CellFormat.Borders.Right.Color = cell.Format.Border.Right.Color;
            db.CellFormat.Borders.Right.LineWidth = ts_Convert.MillimetersToPoint(cell.Format.Border.Right.Width);
            db.CellFormat.Borders.Right.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Format.Border.Right.BorderStyle);
        }

        // A spanning cell reaches the bottom edge when its span ends at the last row. Example: 3
        // rows, a cell in row 1 with RowSpan 2 gives 1 + 2 = 3. An added sum row counts as a row
        // here.
        if (cell.Row.Index + cell.RowSpan == cell.Row.Table.Rows.Count && cell.Row.Table.Format.Border.Bottom.BorderStyle != TsBorder.TsBorderStyle.None) {
            db.CellFormat.Borders.Bottom.Color = cell.Row.Table.Format.Border.Bottom.Color;
            db.CellFormat.Borders.Bottom.LineWidth = ts_Convert.MillimetersToPoint(cell.Row.Table.Format.Border.Bottom.Width);
            db.CellFormat.Borders.Bottom.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Row.Table.Format.Border.Bottom.BorderStyle);
        } else {
            db.CellFormat.Borders.Bottom.Color = cell.Format.Border.Bottom.Color;
            db.CellFormat.Borders.Bottom.LineWidth = ts_Convert.MillimetersToPoint(cell.Format.Border.Bottom.Width);
            db.CellFormat.Borders.Bottom.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Format.Border.Bottom.BorderStyle);
        }

        if (cell.Row.Index == 0 && cell.Row.Table.Format.Border.Top.BorderStyle != TsBorder.TsBorderStyle.None) {
            db.CellFormat.Borders.Top.Color = cell.Row.Table.Format.Border.Top.Color;
            db.CellFormat.Borders.Top.LineWidth = ts_Convert.MillimetersToPoint(cell.Row.Table.Format.Border.Top.Width);
            db.CellFormat.Borders.Top.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Row.Table.Format.Border.Top.BorderStyle);
        } else {
            db.CellFormat.Borders.Top.Color = cell.Format.Border.Top.Color;
            db.CellFormat.Borders.Top.LineWidth = ts_Convert.MillimetersToPoint(cell.Format.Border.Top.Width);
            db.CellFormat.Borders.Top.LineStyle = WordTools.ConvertTsBorderStyleToLineStyle(cell.Format.Border.Top.BorderStyle);
        }
    }
}
