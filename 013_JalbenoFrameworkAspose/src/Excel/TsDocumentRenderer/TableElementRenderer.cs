/*
 * Writes a TableElement into an Aspose.Cells worksheet, starting at the sheet's active cell, and
 * leaves the active cell on the row just below the table for the next renderer. Each model cell
 * gets its value, formula, image or comment, its merge, style and borders; columns and rows are
 * sized afterwards. A table placed in a row's first cell is rendered recursively and pushes all
 * later rows down by its height. When a column wants a sum, a temporary row with SUM formulas is
 * added to the model and removed again after writing. Formulas can then be calculated and copied
 * back into the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using Jalbeno.Framework.Document;
using System.Drawing;
using Jalbeno.Framework.Tools;
using HeightRule = Jalbeno.Framework.Document.HeightRule;
using Patterns = Jalbeno.Framework.Document.Patterns;
using Range = Aspose.Cells.Range;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
	
	internal class TableElementRenderer : ITableElementRenderer
	{
		private readonly Workbook m_wBook;
	    /// <summary>
	    /// When true, Render calculates the sheet after writing and stores each formula result back
	    /// into the model cell's Value.
	    /// </summary>
	    private readonly bool m_calculateFormulaAndWriteResultInCell;

	    public TableElementRenderer(Workbook wBook, bool calculateFormulaAndWriteResultInCell)
	    {
	        m_wBook = wBook;
	        m_calculateFormulaAndWriteResultInCell = calculateFormulaAndWriteResultInCell;
	    }

	    
		/// <summary>
		/// Throws ArgumentException for any element that is not a TableElement.
		/// </summary>
		public void Render(IElement element)
		{
			if (!(element is TableElement))
		        throw new ArgumentException("element ist nicht vom Typ TableElement");


			RendererFactory renderer = new RendererFactory(m_wBook);

			TableElement table = (TableElement) element;
			
			Worksheet wSheet = ExcelTools.GetWorksheet(m_wBook, element);
			int startIndex;
		    int startColumn;
			// The active cell gives the table's first row; it is both input and output, since
			// other renderers read it to know where to write next.
			CellsHelper.CellNameToIndex(wSheet.ActiveCell, out startIndex, out startColumn);
            
            // Keeps the original start row, because startIndex is shifted by nested tables and has
            // to be restored for print titles and formula calculation.
            int inRowIndex = startIndex;

			bool hasSums = table.Cols.Any(col => ((ColElement) col).WithSum);

			if (hasSums)
			{
				var newRow = table.AddNewRow();
				foreach (CellElement newCell in newRow.Cells)
				{
					if (newCell.Col.WithSum)
					{
						newCell.Format = newCell.Col.Format;
						// The sum row is the last row, so Rows.Count - 2 is the last data row.
						// Example: one header row and five data rows give seven rows after the
						// add, and the formula becomes =SUM(R1Cn:R5Cn); ParseFormula later shifts
						// it to the sheet's rows.
						newCell.Formula = $"=SUM(R{table.HeaderRowCount}C{newCell.ColIndex}:R{table.Rows.Count - 2}C{newCell.ColIndex})";
					}
					else
					{
						newCell.Value = newCell.Col.SumHeader;
					}
				}
			}

		    var mergedCells = new List<CellElement>();
		    var rowStartIndexes = new Dictionary<RowElement, int>();

            foreach (IElement trE in table.Rows)
			{
				RowElement rowE = (RowElement) trE;

			    // Only the first cell is checked: a row whose first cell holds a table is not
			    // written itself, and its tables take its place.
			    if (rowE.Cells[0].ChildElements.Any(n => n is TableElement))
			    {
			        int rowIndex = startIndex + rowE.Index;
                    foreach (IElement childTableE in rowE.Cells[0].ChildElements.Where(n => n is TableElement))
                    {
                        wSheet.ActiveCell = CellsHelper.CellIndexToName(rowIndex, 0);
                        Render(childTableE);

					    // After the child renders, the active cell is on the row below it.
					    // Example: startIndex 0, nested row index 2, child of three rows fills
					    // sheet rows 2 to 4, the active cell lands on row 5, and startIndex
					    // becomes 5 - 1 - 2 = 2, so the next row (index 3) lands on sheet row 5.
					    CellsHelper.CellNameToIndex(wSheet.ActiveCell, out rowIndex, out startColumn);
					    if (rowIndex > startIndex)
					    {
					        startIndex = (rowIndex - 1 - rowE.Index);
					    }
			        }
                    continue;
			    }

			    // Records the offset that this row was written with, so SetRowHeights sizes the
			    // same sheet row even after later nested tables shift startIndex.
			    rowStartIndexes[rowE] = startIndex;
			    foreach (CellElement cell in rowE.Cells)
				{
					// The column is the model's ColIndex as it is, while the row is shifted by the
					// table's start row.
					Cell wCell = wSheet.Cells[cell.Row.Index + startIndex, cell.ColIndex];

					Style style = wCell.GetStyle();

					if (cell.Format.FitText)
					{
						style.IsTextWrapped = false;
						style.ShrinkToFit = true;
					}
					else if (cell.IsTextWrapped)
						style.IsTextWrapped = true;

                    if (!string.IsNullOrEmpty(cell.CommentText))
					{
                        int idx = wSheet.Comments.Add(cell.Row.Index + startIndex, cell.ColIndex);
                        Comment comment = wSheet.Comments[idx];
					    comment.Note = cell.CommentText;
                        comment.HeightCM = 5;
					}

					// Only primitive types and DateTime take this path, so decimal and string
					// values fall through to RendererFactory.PutValue; a nullable type is
					// converted to its underlying type before it is written.
					if (IsPrimitiveOrDateTime(cell.Type) || cell.Formula != null)
					{
						if (cell.Formula != null)
							wCell.Formula = ParseFormula(cell.Formula, startIndex);
						else
							wCell.PutValue(Convert.ChangeType(cell.Value, Nullable.GetUnderlyingType(cell.Type) ?? cell.Type));

						if (!string.IsNullOrEmpty(cell.FormatString))
							style.Custom = ExcelTools.DotNetFormatToExcelFormat(cell.FormatString, cell.Type);
					}
					else
					{
						IImageElement image = cell.ChildElements.OfType<IImageElement>().FirstOrDefault();
						if (image != null)
						{
							// The image renderer draws at the active cell, so the active cell is
							// moved onto this cell first.
							wSheet.ActiveCell = CellsHelper.CellIndexToName(wCell.Row, wCell.Column);
							renderer.GetRenderer(typeof(IImageElementRenderer)).Render(image);

							// The model column and row are widened to at least the size the image
							// gave them, with values kept in millimetres; turning off auto width
							// makes the later column sizing keep this width.
							cell.Col.ColAutoWidth = false;
							double inchCellWidth = wSheet.Cells.GetColumnWidthInch(wCell.Column);
							if (inchCellWidth > cell.Col.ColWidth.MillimetersToInch())
							{
								cell.Col.ColWidth = inchCellWidth.InchToMillimeters();
							}

							double inchCellHeight = wSheet.Cells.GetRowHeightInch(wCell.Row);
							if (inchCellHeight > cell.Row.RowHeight.MillimetersToInch())
							{
								cell.Row.SetRowHeight(inchCellHeight.InchToMillimeters(), HeightRule.Minimum);
							}
						}
						else
							RendererFactory.PutValue(cell, wCell, style);
					}

					if (cell.ColSpan > 1 || cell.RowSpan > 1)
					{
                        // A merged cell is merged and outlined only once, even if the model hands
                        // it over again.
                        if (!mergedCells.Contains(cell))
                        {
                            Range rng = wSheet.Cells.CreateRange(rowE.Index + startIndex, cell.ColIndex, cell.RowSpan, cell.ColSpan);
                    
                            wSheet.Cells.Merge(rowE.Index + startIndex, cell.ColIndex, cell.RowSpan, cell.ColSpan);
                            mergedCells.Add(cell);
                            // Passing the range makes SetBorders also draw the outline of the
                            // whole merged block, not only the top-left cell's style.
                            SetBorders(table, cell, style, rng);
                        }
					}

					TsFormat format = cell.Format;
					// When any text child has zero width, the last child's format is used instead;
					// an empty or white background there is swapped for the cell's own background.
					if (cell.ChildElements.OfType<TextElement>().Any(ce => ce.Size.Width == 0))
					{
						format = cell.ChildElements[cell.ChildElements.Count - 1].Format;
						if (format.BackColor.ARGBEquals(Color.Empty) || format.BackColor.ARGBEquals(Color.White))
							format = format.Clone(cell.Format.BackColor);
					}

					RendererFactory.SetStyle(m_wBook, format, style, table.Doc, cell.ChildElements.Count == 0);
					style.HorizontalAlignment = RendererFactory.ConvertHorizontalAlignment(cell.Format.HorizontalAlignment);
                    // Text rotated by 90 degrees is aligned to the top, and other angles keep the
                    // model's vertical alignment.
                    if (cell.TextAngle == 90)
					    style.VerticalAlignment = TextAlignmentType.Top;
                    else
                        style.VerticalAlignment = RendererFactory.ConvertVerticalAlignment(cell.Format.VerticalAlignment);

					style.RotationAngle = cell.TextAngle;
					style.Pattern = GetCellPattern(cell.Pattern);

					// Both stripe patterns use light grey as their foreground colour.
					if (cell.Pattern.EqualsAny(Patterns.LightHorizontal, Patterns.LightVertical))
						style.ForegroundColor = Color.LightGray;

					SetBorders(table, cell, style);

					wCell.SetStyle(style);
				}
			}

			// Columns are only sized when the table has rows: auto width fits the content, and
			// otherwise the model width in millimetres is converted to inches.
			if (table.Rows.Count > 0)
			{
				foreach (IElement colE in table.Cols)
				{
					ColElement col = (ColElement) colE;
					
					if (col.ColAutoWidth)
						wSheet.AutoFitColumn(col.Index);
					else
						wSheet.Cells.SetColumnWidthInch(col.Index, col.ColWidth.MillimetersToInch());
				}
			}

            SetRowHeights(wSheet, table, rowStartIndexes);

		    // Moves the active cell below the table so that the next element is written after it.
		    wSheet.ActiveCell = CellsHelper.CellIndexToName(startIndex + table.Rows.Count, startColumn);
            startIndex = inRowIndex;

			// Removes the temporary sum row from the model once its cells have been written to the
			// sheet.
			if (hasSums)
				table.Rows[table.Rows.Count - 1].Remove();


            if (m_calculateFormulaAndWriteResultInCell)
            {
                startIndex = CalculateFormulaAndWriteResultInCell(wSheet, table, startIndex);

            }
            
            if (table.UseHeaderAsPrintTitle)
            {
                if (table.HeaderColumnCount > 0)
                {
                    // Header columns are always taken from column A. Example: HeaderColumnCount 2
                    // repeats "A:B" on each printed page.
                    wSheet.PageSetup.PrintTitleColumns = CellsHelper.ColumnIndexToName(0) + ":"
                                                         + CellsHelper.ColumnIndexToName(table.HeaderColumnCount - 1);
                
                }
                if (table.HeaderRowCount > 0)
                {
                    // Example: startIndex 0 and one header row give "1:1", since RowIndexToName
                    // turns zero-based rows into one-based names.
                    wSheet.PageSetup.PrintTitleRows = CellsHelper.RowIndexToName(startIndex) + ":"
                                                      + CellsHelper.RowIndexToName(startIndex + table.HeaderRowCount - 1);
                }
            }
            // Panes are frozen only when there are both header rows and header columns, at the
            // first cell below and right of the header.
            if (table.FreezeHeaderPanes && table.HeaderColumnCount > 0 && table.HeaderRowCount > 0)
            {
                wSheet.FreezePanes(
                    startIndex + table.HeaderRowCount, table.HeaderColumnCount,
                    startIndex + table.HeaderRowCount, table.HeaderColumnCount);
            }

            // remove Bug from Aspose Framework
            var errorCheckCollection = wSheet.ErrorCheckOptions;
            // Adds a new error-check option and switches off the "number stored as text" warning
            // with it.
            int errorCheckIndex = errorCheckCollection.Add();

            ErrorCheckOption errorCheckOption = errorCheckCollection[errorCheckIndex];
            errorCheckOption.SetErrorCheck(ErrorCheckType.NumberAsText, false);
		}

		 

		private static bool IsPrimitiveOrDateTime(Type type)
		{
			return (type.IsPrimitive || type == typeof(DateTime) || type == typeof(DateTime?));
		}

        /// <summary>
        /// Calculates the worksheet and copies formula results back into the model. Returns the
        /// start row shifted past nested tables, as Render shifts it.
        /// </summary>
        private static int CalculateFormulaAndWriteResultInCell(Worksheet wSheet, TableElement table, int startRowIndex)
        {
            // Calculates the whole sheet first, so that the cell values read below are the results
            // and not the formulas.
            wSheet.CalculateFormula(new CalculationOptions(), true);
            foreach (IElement trE in table.Rows)
            {
                RowElement rowE = (RowElement)trE;

                var childTables = rowE.Cells[0].ChildElements.
                                    Where(n => n is TableElement).
                                    Cast<TableElement>();
                
                if (childTables.Any())
                {
                    // Walks over nested tables by their row counts, keeping the offset in step
                    // with the shifts Render applied.
                    foreach (TableElement childTableE in childTables)
                    {
                        startRowIndex += childTableE.Rows.Count;
                    }
                    // The first child table stands on the nested-table row itself, as Render places it.
                    startRowIndex--;
                    continue;
                }

                foreach (CellElement cell in rowE.Cells)
                {
                    Cell wCell = wSheet.Cells[cell.Row.Index + startRowIndex, cell.ColIndex];
                    if (cell.Formula != null)
                    {
                        cell.Value = wCell.Value;
                    }
                }
            }
            return startRowIndex;
        }
        

		#region Formula

		#region Parse Formula from CellElement

		/// <summary>
		/// Converts table-relative RnCm references into A1 references, rows shifted by the given offset.
		/// Row indices are zero-based, so R0C0 with no offset becomes A1, and a "$" before R or C
		/// is kept as absolute. On a parse failure it returns an "ERROR:" text instead of throwing.
		/// </summary>
		private static string ParseFormula(string input, int offsetRowIndex)
		{
			// Matches references such as R3C2 or $R3$C2, with optional absolute markers before R
			// and before C.
			const string pattern = @"[$]?R[0-9]+[$]?C[0-9]+";

			var matches = System.Text.RegularExpressions.Regex.Matches(input, pattern);
			string result = input;
			// Replaces matches from last to first, so that replacing one match with text of
			// another length does not move the positions of the earlier matches.
			for (int i = matches.Count - 1 ; i >= 0 ; i--)
			{
				var match = matches[i];

				string matchResult = match.Value;
				int absoluteRows = matchResult.StartsWith("$R") ? 1 : 0;
				int absoluteColumns = matchResult.Contains("$C") ? 1 : 0;

				int indexC = matchResult.IndexOf('C');
				if (indexC <= 0)
					return "ERROR: " + input + " : 'C' not found in Regex match result";

				// The row digits sit between R and C, after skipping a leading $ and before any $
				// that comes before C.
				string rowIndex = matchResult.Substring(1 + absoluteRows, indexC - 1 - absoluteRows - absoluteColumns);

				int colIndex;
				if (!int.TryParse(matchResult.Substring(indexC + 1, matchResult.Length - indexC - 1), out colIndex))
					return "ERROR: " + input + " :  Can't parse colIndex";

				int rowIndexValue;
				if (!int.TryParse(rowIndex, out rowIndexValue))
					return "ERROR: " + input + " :  Can't parse rowIndex";

				string excelResult =
					(absoluteColumns == 1 ? "$" : string.Empty) + CellsHelper.ColumnIndexToName(colIndex) + 
					(absoluteRows == 1 ? "$" : string.Empty) + (rowIndexValue + offsetRowIndex + 1);

				// Example: "R2C1+R3C1" with an offset of 4 becomes "B7+B8".
				result = result.Remove(match.Index, match.Length).Insert(match.Index, excelResult);
			}

			return result;
		}

		#endregion

		#endregion

		#region RowHeights

		private static void SetRowHeights(Worksheet wSheet, TableElement table, Dictionary<RowElement, int> rowStartIndexes)
		{
			foreach (IElement rE in table.Rows)
			{
				RowElement row = (RowElement) rE;
				// Each row uses the start row it was written with; nested-table rows are left to the child tables.
				if (!rowStartIndexes.TryGetValue(row, out int startRowIndex))
					continue;
				int wbRowIndex = row.Index + startRowIndex;
				// Automatic fits the row and then raises it to at least RowHeight; Minimum sets
				// RowHeight as the height; Contained only fits; any other rule throws.
				switch (row.RowHeightRule)
				{
					case HeightRule.Automatic:
						wSheet.AutoFitRow(wbRowIndex);
	                    double minRowHeightInch = row.RowHeight.MillimetersToInch();
                        if (wSheet.Cells.GetRowHeightInch(wbRowIndex) < minRowHeightInch)
                        {
                            wSheet.Cells.SetRowHeightInch(wbRowIndex, minRowHeightInch);
                        }
						break;

					case HeightRule.Minimum:
	                    wSheet.Cells.SetRowHeightInch(wbRowIndex, row.RowHeight.MillimetersToInch());
						break;

					case HeightRule.Contained:
						wSheet.AutoFitRow(wbRowIndex);
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		#endregion

		private BackgroundType GetCellPattern(Patterns pattern)
		{
			// None gives a solid fill, the two light patterns give thin diagonal stripes, and any
			// other pattern throws.
			switch (pattern)
			{
				case Patterns.LightHorizontal:
					return BackgroundType.ThinReverseDiagonalStripe;
                case Patterns.LightVertical:
					return BackgroundType.ThinDiagonalStripe;
                case Patterns.None:
					return BackgroundType.Solid;
				default:
					throw new ArgumentOutOfRangeException("pattern", pattern, null);
			}
		}

		#region Borders

		/// <summary>
		/// Picks each side's line: the bottom comes from the last row the cell spans and the right
		/// from the last column it spans. On the table's outer edge, a table border with a style
		/// other than None wins. Example: a cell at row 1 with RowSpan 2 in a three-row table takes
		/// its bottom from row 2, or the table's bottom line if one is set.
		/// </summary>
		private void SetBorders(TableElement table, CellElement cellE, Style style, Range rng = null)
		{
			TsBorderLine bottomLine = table.Rows[cellE.Row.Index + cellE.RowSpan - 1].Cells[cellE.ColIndex].Format.Border.Bottom;
			TsBorderLine topLine = cellE.Format.Border.Top;
			TsBorderLine leftLine = cellE.Format.Border.Left;
			TsBorderLine rightLine = table.Rows[cellE.Row.Index].Cells[cellE.ColIndex + cellE.ColSpan - 1].Format.Border.Right;

			if (cellE.Row.Index == 0 && table.Format.Border.Top.BorderStyle != TsBorder.TsBorderStyle.None)
				topLine = table.Format.Border.Top;
			if (cellE.ColIndex == 0 && table.Format.Border.Left.BorderStyle != TsBorder.TsBorderStyle.None)
				leftLine = table.Format.Border.Left;

			if (cellE.Row.Index + cellE.RowSpan == table.Rows.Count &&
			    table.Format.Border.Bottom.BorderStyle != TsBorder.TsBorderStyle.None)
				bottomLine = table.Format.Border.Bottom;
			if (cellE.ColIndex + cellE.ColSpan == table.Cols.Count &&
			    table.Format.Border.Right.BorderStyle != TsBorder.TsBorderStyle.None)
				rightLine = table.Format.Border.Right;

			RendererFactory.TSBorderToBorder(m_wBook, bottomLine, style.Borders[BorderType.BottomBorder]);
			RendererFactory.TSBorderToBorder(m_wBook, topLine, style.Borders[BorderType.TopBorder]);
			RendererFactory.TSBorderToBorder(m_wBook, leftLine, style.Borders[BorderType.LeftBorder]);
			RendererFactory.TSBorderToBorder(m_wBook, rightLine, style.Borders[BorderType.RightBorder]);
            if (rng != null)
            {
                rng.SetOutlineBorder(BorderType.BottomBorder,
                    RendererFactory.CreateCellBorderTypeFromStyleAndWidth(bottomLine), bottomLine.Color);
                rng.SetOutlineBorder(BorderType.TopBorder,
                    RendererFactory.CreateCellBorderTypeFromStyleAndWidth(topLine), topLine.Color);
                rng.SetOutlineBorder(BorderType.LeftBorder,
                    RendererFactory.CreateCellBorderTypeFromStyleAndWidth(leftLine), leftLine.Color);
                rng.SetOutlineBorder(BorderType.RightBorder,
                    RendererFactory.CreateCellBorderTypeFromStyleAndWidth(rightLine), rightLine.Color);
            }
		}
        #endregion
        
	}
}
