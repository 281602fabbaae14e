/*
 * Writes Matrixplan grids (values keyed by a row key and a column key) into Aspose.Cells
 * worksheets, adding per-row and per-column aggregate formulas in R1C1 notation, bordered
 * small-font styles and a default footer. Static helpers cover sheet names, file formats, number
 * formats and header/footer code strings. An instance owns one workbook, which starts with its
 * default sheet removed; each instance Matrixplan2Excel call adds its sheets, and Save writes the
 * result. The grouped overload resets m_valueSumRows, AddTable fills it with the addresses of each
 * table's column sums, and the grouped overload then chains those into a grand total row. The
 * static Matrixplan2Excel builds, fills and saves its own separate workbook in one call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Aspose.Cells;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Aspose.Properties;
using Workbook = Aspose.Cells.Workbook;
using Worksheet = Aspose.Cells.Worksheet;

namespace Jalbeno.Framework.Aspose.Excel
{
    public class ExcelTools
    {
        /// <summary>
        /// Created by the constructor; every instance table method appends its sheets here, so
        /// sheet order follows call order.
        /// </summary>
        private readonly Workbook m_workbook;
        /// <summary>
        /// Maps a 0-based sheet column to a "+"-joined chain of R1C1 references to the sum cells of
        /// every table in that column. Only the grouped overload assigns it, so AddTable can only
        /// run after that overload has set it.
        /// </summary>
        private Dictionary<int, string>? m_valueSumRows;

        /// <summary>
        /// Section 0 is the left part of the footer and 2 the right part; the centre stays empty.
        /// </summary>
        public static void InsertDefaultFooter(Worksheet sheet)
        {
            sheet.PageSetup.SetFooter(0, Resources.ExcelTools_VersionFooter);
            sheet.PageSetup.SetFooter(2, Resources.ExcelTools_PageNoFooter);
        }

        public ExcelTools()
        {
            AsposeTools.LoadLicense();

            m_workbook = new Workbook();

            // A new workbook comes with a default sheet; removing it leaves only the sheets the
            // table methods add.
            if (m_workbook.Worksheets.Count > 0)
            {
                m_workbook.Worksheets.RemoveAt(0);
            }
        }


        public void Save(string filename)
        {
            m_workbook.Save(filename);
        }

        /// <summary>
        /// Returns the sheet named after the section that contains the element; when the parent
        /// isn't a SectionElement or its name is empty, the first sheet is used instead.
        /// </summary>
        public static Worksheet GetWorksheet(Workbook wBook, IElement element)
        { 
            SectionElement? section = element.ParentElement as SectionElement;
            string sn = section != null ? section.SectionName : string.Empty;

            if (!string.IsNullOrEmpty(sn))
            {
                return wBook.Worksheets[sn];
            }

            return wBook.Worksheets[0];
        }

        /// <summary>
        /// Shortcut: labels come from ToString, cell values are written unchanged, no notes, format
        /// "#", and empty rows and columns are kept.
        /// </summary>
        public void Matrixplan2Excel<TRow, TCol, T>(Matrixplan<TRow, TCol, T> data, string header, string sheetname, bool alwaysSum = false)
        {
            Matrixplan2Excel(data, header, sheetname, r => r.ToString(), null, d => d, null, "#", false, alwaysSum);

        }

        /// <summary>
        /// Layout on the new sheet: title in row 0, row 1 empty, column labels in row 2, one data
        /// row per shown row key from row 3, row labels in column 0, data from column 1, a total
        /// column after the last shown column and a total row after the last shown row. Example
        /// with 2 rows and 3 columns: data in rows 3–4 and columns 1–3, row totals in column 4,
        /// column totals in row 5 and the grand total at row 5, column 4.
        /// </summary>
        public void Matrixplan2Excel<TRow, TCol, T, TData>(Matrixplan<TRow, TCol, T> data, string header, string sheetname, Func<TRow, string> rowDisplayValueDelegate, Func<TCol, string>? colDisplayValueDelegate, Func<T, TData> dataValueDelegate, Func<T, string>? noteDisplayValueDelegate, string format = "#", bool hideEmptyRowsAndCols = false, bool alwaysSum = false, bool autoSizeCols = false, bool autoAlignCells = false)
        {
            if (rowDisplayValueDelegate == null)
            {
                rowDisplayValueDelegate = r => r.ToString();
            }
            if (colDisplayValueDelegate == null)
            {
                colDisplayValueDelegate = r => r.ToString();
            }

            // The sheet is added before the empty check below, so an empty plan still leaves a
            // blank sheet behind.
            m_workbook.Worksheets.Add(GetValidSheetname(sheetname));
            Worksheet sheet = m_workbook.Worksheets[m_workbook.Worksheets.Count - 1];

            global::Aspose.Cells.Cells cells = sheet.Cells;

            // i starts at 2 because it is incremented before each row is written, putting the
            // first data row at row 3 and leaving row 2 for the headers.
            int i = 2;
            int j = 1;
            if (data.NumColumns == 0 && data.NumRows == 0)
            {
                return;
            }
           
            string aggregateFunction;
            // Numbers are summed; anything else is counted with COUNTA, which counts non-empty
            // cells. Example: T = int mapped to TData = int gives SUM, TData = string gives
            // COUNTA, and T = char gives COUNTA unless alwaysSum is set.
            if (alwaysSum || (typeof(TData).IsPrimitive && typeof(T) != typeof(char)))
            {
                aggregateFunction = "SUM";
            }
            else
            {
                aggregateFunction = "COUNTA";
            }

            // Each Get call creates a new Style object, so the alignment changes below touch only
            // the style they are set on.
            Style basicStyle = GetBasicStyle(m_workbook);
            Style dataStyle = GetDataStyle(m_workbook, format, basicStyle);
            Style colHeadStyle = GetColumnHeaderStyle(m_workbook, basicStyle);
            Style rowHeadStyle = GetBasicStyle(m_workbook);
            Style sumStyle = GetBasicStyle(m_workbook);
            Style sumStyleNoRotation = GetBasicStyle(m_workbook);
            if (autoAlignCells)
            {
                dataStyle.HorizontalAlignment = TextAlignmentType.Right;
                sumStyleNoRotation.HorizontalAlignment = TextAlignmentType.Right;
                colHeadStyle.HorizontalAlignment = TextAlignmentType.Center;
            }

            // Gives the empty corner cell above the row labels the same border as the grid.
            cells[i, 0].SetStyle(dataStyle);
            foreach (TRow rowKey in data.RowKeys)
            {
                // A row is dropped when every mapped value equals default(TData), for example all
                // zeros for int. i is not advanced for it, so no gap row appears.
                if (hideEmptyRowsAndCols)
                {
                    MatrixplanRow<TRow, TCol, T> row = data.GetRow(rowKey);
                    if (row.Count(d => !Equals(default(TData), dataValueDelegate(d))) == 0)
                    {
                        continue;
                    }
                }
                i++;
                j = 1;
                cells[i, 0].PutValue(rowDisplayValueDelegate(rowKey));
                cells[i, 0].SetStyle(rowHeadStyle);

                foreach (TCol colkey in data.ColumnKeys)
                {
                    // The same column test runs again in the header loop below; both must stay
                    // identical or headers and values shift against each other.
                    if (hideEmptyRowsAndCols)
                    {
                        MatrixplanColumn<TRow, TCol, T> col = data.GetColumn(colkey);
                        if (col.Count(d => !Equals(default(TData), dataValueDelegate(d))) == 0)
                        {
                            continue;
                        }
                    }

                    T data1 = data.GetData(rowKey, colkey);
                    cells[i, j].PutValue(dataValueDelegate(data1));
                    cells[i, j].SetStyle(dataStyle);

                    if (noteDisplayValueDelegate != null)
                    {
                        string noteText = noteDisplayValueDelegate(data1);
                        if (!string.IsNullOrEmpty(noteText))
                        {
                            // Comments.Add returns the index of the new comment, which is used to
                            // fetch it and set its text.
                            int comment = sheet.Comments.Add(i, j);
                            Comment c = sheet.Comments[comment];
                            c.Note = noteText;
                            c.AutoSize = true;
                        }
                    }

                    j++;
                }
                // j now points one past the last written data column. Example: i = 3 and j = 4
                // give =SUM(R4C2:R4C4), the 0-based cells (3,1) to (3,3).
                cells[i, j].SetStyle(dataStyle);
                cells[i, j].R1C1Formula = string.Format("={0}(R{1}C{2}:R{1}C{3})", aggregateFunction, i + 1, 2, j);
            }
            // i moves to the row just below the last written data row, which becomes the total
            // row.
            j = 1;
            i++;
            foreach (TCol colkey in data.ColumnKeys)
            {
                if (hideEmptyRowsAndCols)
                {
                    MatrixplanColumn<TRow, TCol, T> col = data.GetColumn(colkey);
                    if (col.Count(d => !Equals(default(TData), dataValueDelegate(d))) == 0)
                    {
                        continue;
                    }
                }
                cells[2, j].SetStyle(colHeadStyle);
                cells[2, j].PutValue(colDisplayValueDelegate(colkey));
                cells[i, j].SetStyle(dataStyle);
                // R4 is the 0-based row 3, the first data row; R{i} is the 0-based row i-1, the
                // last data row. Example: i = 5 and j = 1 give =SUM(R4C2:R5C2).
                cells[i, j].R1C1Formula = string.Format("={0}(R{1}C{2}:R{3}C{2})", aggregateFunction, 4, j + 1, i);
                // Data columns are made very narrow; the data style's ShrinkToFit scales values
                // into them unless autoSizeCols widens them below.
                cells.SetColumnWidth(j, 2);
                j++;
            }
            cells[2, j].PutValue(Resources.ExcelTools_Sum);
            cells[2, j].SetStyle(sumStyleNoRotation);
            cells[i, 0].PutValue(Resources.ExcelTools_Sum);
            cells[i, 0].SetStyle(sumStyle);
            cells[i, j].SetStyle(dataStyle);
            // After the header loop j is the total column, so this sums the row totals in that
            // column into the grand total.
            cells[i, j].R1C1Formula = string.Format("={0}(R{1}C{2}:R{3}C{2})", aggregateFunction, 4, j + 1, i);

            // Row 2 holds the rotated column labels and column 0 the row labels, so both are
            // fitted to their contents.
            sheet.AutoFitRow(2);
            sheet.AutoFitColumn(0);

            // Fits columns 1 through ColumnKeys.Count, the full key count whether or not columns
            // were hidden, and adds 12 pixels to each.
            if (autoSizeCols && data.ColumnKeys.Count > 0)
            {
                for (int cnt = 0; cnt < data.ColumnKeys.Count; cnt++)
                {
                    sheet.AutoFitColumn(1 + cnt);
                    sheet.Cells.SetColumnWidthPixel(1 + cnt, sheet.Cells.GetColumnWidthPixel(1 + cnt) + 12);
                }
            }

            // The title goes in row 0 in bold 14 point, above the empty row 1.
            i = 0;
            cells[i, 0].PutValue(header);
            var titleStyle = m_workbook.CreateStyle();
            titleStyle.Font.Size = 14;
            titleStyle.Font.IsBold = true;
            cells[i, 0].SetStyle(titleStyle);
            sheet.AutoFitRow(i);

            InsertDefaultFooter(sheet);
        }

        private static Style GetColumnHeaderStyle(Workbook workbook, Style basicStyle)
        {
            Style colHeadStyle = workbook.CreateStyle();
            colHeadStyle.Copy(basicStyle);
            // A 90 degree rotation makes labels run vertically so the data columns can stay
            // narrow.
            colHeadStyle.RotationAngle = 90;
            colHeadStyle.IsTextWrapped = true;
            return colHeadStyle;
        }

        private static Style GetDataStyle(Workbook workbook, string format, Style basicStyle)
        {
            Style dataStyle = workbook.CreateStyle();
            dataStyle.Copy(basicStyle);
            // The default "#" format shows whole numbers and leaves zero cells blank.
            dataStyle.Custom = format;
            dataStyle.ShrinkToFit = true;

            return dataStyle;
        }

        /// <summary>
        /// Thin borders on all four sides, left and bottom alignment and an 8 point font; the data,
        /// header and caption styles all start from this.
        /// </summary>
        private static Style GetBasicStyle(Workbook workbook)
        {
            Style sumStyleNoRotation = workbook.CreateStyle();
            sumStyleNoRotation.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            sumStyleNoRotation.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            sumStyleNoRotation.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            sumStyleNoRotation.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            sumStyleNoRotation.HorizontalAlignment = TextAlignmentType.Left;
            sumStyleNoRotation.VerticalAlignment = TextAlignmentType.Bottom;
            sumStyleNoRotation.Font.Size = 8;
            return sumStyleNoRotation;
        }

        private static Style GetSumStyle(Workbook workbook)
        {
            Style style = workbook.CreateStyle();
            style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            // The double top border sets the total row apart from the data above it; text is bold
            // and right-aligned.
            style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Double;
            style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            style.HorizontalAlignment = TextAlignmentType.Right;
            style.VerticalAlignment = TextAlignmentType.Bottom;
            style.Font.Size = 8;
            style.Font.IsBold = true;
            return style;
        }
        
        /// <summary>
        /// Same as the short overload but with caller-made row labels.
        /// </summary>
        public void Matrixplan2Excel<TRow, TCol, T>(Matrixplan<TRow, TCol, T> data, string header, string sheetname, Func<TRow, string> rowDisplayValueDelegate)
        {
            Matrixplan2Excel(data, header, sheetname, rowDisplayValueDelegate, null, d => d, null, "#");
        }

        /// <summary>
        /// With oneGroupPerSheet each group gets its own sheet named after its key, with the shared
        /// header as caption. Otherwise all groups stack on one sheet named after the header, each
        /// captioned with its key, and a grand total row follows. On the shared sheet column hiding
        /// is forced off, so every table keeps the same column positions and m_valueSumRows adds up
        /// the same sheet column across tables.
        /// </summary>
        public void Matrixplan2Excel<TRow, TCol, T, TData>(
            Dictionary<string, Matrixplan<TRow, TCol, T>> groupedData, string header, bool oneGroupPerSheet,
            [CanBeNull] Func<TRow, string> rowDisplayValueDelegate, [CanBeNull] Func<TCol, string> colDisplayValueDelegate, [CanBeNull] Func<T, TData> dataValueDelegate, bool hideEmptyRowsAndCols, bool allwaysSum)
        {
            int row = 1;
            int col = 0;
            // A new map for each call, so the chains start empty for this workbook call.
            m_valueSumRows = new Dictionary<int, string>();

            if (oneGroupPerSheet)
            {
                foreach (KeyValuePair<string, Matrixplan<TRow, TCol, T>> kv in groupedData)
                {
                    m_workbook.Worksheets.Add(GetValidSheetname(kv.Key));
                    Worksheet sheet = m_workbook.Worksheets[m_workbook.Worksheets.Count - 1];
                    AddTable(sheet, row, col, kv.Value, rowDisplayValueDelegate, colDisplayValueDelegate, dataValueDelegate, header,
                             hideEmptyRowsAndCols, allwaysSum);
                }
            }
            else
            {
                m_workbook.Worksheets.Add(GetValidSheetname(header));
                Worksheet sheet = m_workbook.Worksheets[m_workbook.Worksheets.Count - 1];
                foreach (KeyValuePair<string, Matrixplan<TRow, TCol, T>> kv in groupedData)
                {
                    AddTable(sheet, row, col, kv.Value, rowDisplayValueDelegate, colDisplayValueDelegate, dataValueDelegate, kv.Key,
                             false, allwaysSum);
                    // A table takes a caption row, a header row, NumRows data rows and a total
                    // row, so the next one starts right after the previous total row. Example: a
                    // 2-row table at row 1 has its totals in row 5 and the next table starts at
                    // row 6.
                    row += kv.Value.NumRows + 3;
                }
                // Keys run from 2 upward without gaps because every table on this sheet writes its
                // columns from column 2 on.
                int cnt = m_valueSumRows.Keys.Count;
                if (cnt > 0 && !hideEmptyRowsAndCols)
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        // Each cell becomes the sum of the chained references. Example: two 2-row
                        // tables at rows 1 and 6 give =R6C3+R11C3 in column 2.
                        sheet.Cells[row, 2 + i].R1C1Formula = string.Format("={0}", m_valueSumRows[i + 2]);
                        sheet.Cells[row, 2 + i].SetStyle(GetSumStyle(m_workbook));
                        sheet.AutoFitColumn(1 + i);
                        sheet.Cells.SetColumnWidthPixel(1 + i, sheet.Cells.GetColumnWidthPixel(1 + i) + 12);
                    }

                    sheet.Cells[row, 1].PutValue(Resources.ExcelTools_Sum);
                    sheet.Cells[row, 1].SetStyle(GetSumStyle(m_workbook));
                    // The range starts at column 1, which holds the "Sum" label; SUM skips text,
                    // so this adds up the grand totals in columns 2 to cnt+1.
                    sheet.Cells[row, cnt + 2].R1C1Formula = string.Format("={0}(R{1}C{2}:R{1}C{3})", "SUM", row + 1, 2, cnt + 2);
                    sheet.Cells[row, cnt + 2].SetStyle(GetSumStyle(m_workbook));
                }
            }
        }

        /// <summary>
        /// Draws one table with its caption at (startrow, startcol): headers in startrow+1, data
        /// rows from startrow+2, row labels in column startcol+1, values from startcol+2, then a
        /// total column and a total row. Only columns can be hidden here, never rows. Each shown
        /// column's sum cell is also added to m_valueSumRows.
        /// </summary>
        private void AddTable<TRow, TCol, T, TData>(Worksheet sheet, int startrow, int startcol,
                                           Matrixplan<TRow, TCol, T> matrixplan,
                                           [CanBeNull] Func<TRow, string> rowDisplayValueDelegate, [CanBeNull] Func<TCol, string> colDisplayValueDelegate, Func<T, TData> dataValueDelegate, string header,
                                                    bool hideEmptyRowsAndCols, bool allwaysSum)
        {
            // An empty plan writes nothing, not even its caption.
            if (matrixplan.NumRows == 0 && matrixplan.NumColumns == 0)
            {
                return;
            }

            if (rowDisplayValueDelegate == null)
            {
                rowDisplayValueDelegate = r => r.ToString();
            }
            if (colDisplayValueDelegate == null)
            {
                colDisplayValueDelegate = c => c.ToString();
            }

            Style basicStyle = GetBasicStyle(m_workbook);
            Style dataStyle = GetDataStyle(m_workbook, "#", basicStyle);
            Style colHeadStyle = GetColumnHeaderStyle(m_workbook, basicStyle);
            Style rowHeadStyle = GetBasicStyle(m_workbook);
            Style sumStyle = GetSumStyle(m_workbook);
           
            Style captionStyle = GetCaptionStyle();
            Matrixplan<TRow, TCol, T> plan = matrixplan;


            string aggregateFunction;
            if (allwaysSum || (typeof(TData).IsPrimitive && typeof(T) != typeof(char)))
            {
                aggregateFunction = "SUM";
            }
            else
            {
                aggregateFunction = "COUNTA";
            }


          
            // Alignment is always set here; the single-sheet method does so only with
            // autoAlignCells.
            dataStyle.HorizontalAlignment = TextAlignmentType.Right;
            sumStyle.HorizontalAlignment = TextAlignmentType.Right;
            colHeadStyle.HorizontalAlignment = TextAlignmentType.Center;



            // row starts on the header row and is advanced before each data row, so data starts at
            // startrow+2.
            int row = startrow + 1;
            int col = startcol;
            global::Aspose.Cells.Cells cells = sheet.Cells;
            cells[row, startcol + 1].SetStyle(dataStyle);
            
            foreach (TRow rowKey in plan.RowKeys)
            {
                row++;
                col = startcol + 2;
                cells[row, startcol + 1].PutValue(rowDisplayValueDelegate(rowKey));
                cells[row, startcol + 1].SetStyle(rowHeadStyle);

                foreach (TCol colkey in plan.ColumnKeys)
                {
                    if (hideEmptyRowsAndCols)
                    {
                        MatrixplanColumn<TRow, TCol, T> dataCol = plan.GetColumn(colkey);

                        // Unlike the single-sheet method, this test looks at the raw T values, not
                        // the mapped ones.
                        if (dataCol.Count(d => !Equals(default(TData), d)) == 0)
                        {
                            continue;
                        }
                    }
                    T data;
                    plan.TryGetData(rowKey, colkey, out data);
                    // Without a mapping delegate the raw value is written; the cast gives both
                    // branches the type object.
                    cells[row, col].PutValue(dataValueDelegate != null ? (object)dataValueDelegate(data) : data);
                    cells[row, col].SetStyle(dataStyle);

                    col++;
                }
                // This is the row total. R1C1 numbers are 1-based, so row + 1 is this row.
                // startcol + 3 is the 1-based number of the first data column, the 0-based column
                // startcol + 2. col is the last data column in R1C1 terms.
                cells[row, col].R1C1Formula = string.Format("={0}(R{1}C{2}:R{1}C{3})", aggregateFunction, row + 1, startcol + 3, col);
                cells[row, col].SetStyle(dataStyle);
            }
            // row now is the line below the last data row, where the column totals go.
            col = startcol + 2;
            row++;

            foreach (TCol colkey in plan.ColumnKeys)
            {
                if (hideEmptyRowsAndCols)
                {
                    MatrixplanColumn<TRow, TCol, T> dataCol = plan.GetColumn(colkey);

                    if (dataCol.Count(d => !Equals(default(TData), d)) == 0)
                    {
                        continue;
                    }
                }
                cells[startrow + 1, col].SetStyle(colHeadStyle);
                cells[startrow + 1, col].PutValue(colDisplayValueDelegate(colkey));
              
                cells[row, col].SetStyle(GetSumStyle(m_workbook));
                // This sums the column from the first data row down to the row above the sum row.
                // startrow + 3 is the 1-based number of the first data row, the 0-based row
                // startrow + 2 just below the header row. The current 0-based row equals the 1-based
                // number of the row just above it.
                cells[row, col].R1C1Formula = string.Format("={0}(R{1}C{2}:R{3}C{2})", aggregateFunction, startrow + 3, col + 1, row);

                // val is null when no earlier table used this column. The chain gets this table's
                // sum cell in 1-based R1C1 form through Add with "+" as separator, so the grouped
                // overload can write it as a formula.
                string val;
                m_valueSumRows.TryGetValue(col, out val);
                
                m_valueSumRows[col] = val.Add(string.Format("R{0}C{1}", row + 1, col + 1), "+");

                cells.SetColumnWidth(col, 2);
                col++;
            }
            // col is now one past the last shown column, which becomes the total column.
            cells[startrow + 1, col].PutValue(Resources.ExcelTools_Sum);
            cells[startrow + 1, col].SetStyle(colHeadStyle);
            cells[row, startcol + 1].PutValue(Resources.ExcelTools_Sum);
            cells[row, startcol + 1].SetStyle(sumStyle);

            cells[row, col].SetStyle(GetSumStyle(m_workbook));
            // Sums this table's row totals from the first data row down to the row above, giving
            // the table's grand total.
            cells[row, col].R1C1Formula = string.Format("={0}(R{1}C{2}:R{3}C{2})", aggregateFunction, startrow + 3, col + 1, row);

            cells[startrow, startcol].PutValue(header);
            cells[startrow, startcol].SetStyle(captionStyle);
            sheet.AutoFitRow(startrow);
        }

        /// <summary>
        /// Basic style with every border removed, bold and 14 point, for table captions.
        /// </summary>
        private Style GetCaptionStyle()
        {
            Style excelCaptionStyle = GetBasicStyle(m_workbook);
            excelCaptionStyle.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
            excelCaptionStyle.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
            excelCaptionStyle.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
            excelCaptionStyle.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.None;
            excelCaptionStyle.Font.IsBold = true;
            excelCaptionStyle.Font.Size = 14;
            return excelCaptionStyle;
        }

        /// <summary>
        /// Excel forbids the characters : ? [ ] / * \ in sheet names and allows at most 31
        /// characters; each forbidden character becomes a space and the result is passed through
        /// Left(31). Null or empty input gives the fixed name "Tabelle1".
        /// </summary>
        public static string GetValidSheetname(string sheetname)
        {
            if (string.IsNullOrEmpty(sheetname))
            {
                return "Tabelle1";
            }
            return Regex.Replace(sheetname, "[:\\?\\[\\]/\\*\\\\]", " ").Left(31);
        }

        /// <summary>
        /// Each cell holds an int array with one value per caption, so each column key spans
        /// caption.Length sheet columns. Layout: title in row 0 merged over 15 columns, column keys
        /// in row 2 merged over their block, captions in row 3, data from row 4, row keys in column
        /// 0, a row-total column after all blocks, a per-column sum row and below it a per-block
        /// sum row.
        /// </summary>
        public static void Matrixplan2Excel(Matrixplan<string, string, int[]> data, string[] caption, string header,
                                            string filename)
        {
            AsposeTools.LoadLicense();

            var workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = GetValidSheetname(header);
            global::Aspose.Cells.Cells cells = sheet.Cells;

            int i = 0;
            cells[i, 0].PutValue(header);
            Style style = workbook.CreateStyle();
            style.Font.Size = 14;
            style.Font.IsBold = true;
            cells[i, 0].SetStyle(style);
            cells.Merge(i, 0, 1, 15);
            i++;

            // i rises to 3, so the first data row, incremented before writing, is row 4 (R5 in
            // R1C1).
            i++;
            int j = 1;
            i++;

            var headStyle = workbook.CreateStyle();
            headStyle.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            headStyle.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            headStyle.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            headStyle.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            headStyle.HorizontalAlignment = TextAlignmentType.Left;
            headStyle.VerticalAlignment = TextAlignmentType.Bottom;
            int ccount = caption.Length;
            Style dataStyle = workbook.CreateStyle();
            dataStyle.Copy(headStyle);
            dataStyle.Custom = "#";
            dataStyle.Font.Size = 8;
            dataStyle.ShrinkToFit = true;
            Style colHeadStyle = workbook.CreateStyle();
            colHeadStyle.Copy(dataStyle);
            // Column key labels are tilted 70 degrees, while the caption row gets 90 degrees
            // through headStyle.
            colHeadStyle.RotationAngle = 70;
            headStyle.RotationAngle = 90;

            // Covers row 3 from column 0 to the last data column; the caption texts written below
            // keep this rotated bordered style.
            cells.CreateRange(3, 0, 1, data.NumColumns * ccount + 1).ApplyStyle(headStyle, new StyleFlag { All = true });

            foreach (string rowkey in data.RowKeys)
            {
                i++;
                j = 1;
                cells[i, 0].PutValue(rowkey);
                cells[i, 0].SetStyle(dataStyle);
                cells[i, data.NumColumns * ccount + 1].SetStyle(dataStyle);
                // R1C1 column 1 is the row-key text, which SUM skips, so this adds all data
                // columns of the row. Example: 2 keys and 3 captions give data columns 1–6, the
                // total in column 7 and =SUM(R5C1:R5C7) for the first row.
                cells[i, data.NumColumns * ccount + 1].R1C1Formula = "=SUM(R" + (i + 1).ToString() + "C" + 1.ToString() + ":R" +
                                                       (i + 1).ToString() + "C" + (data.NumColumns * ccount + 1).ToString() + ")";
                foreach (string colkey in data.ColumnKeys)
                {
                    var value = data.GetData(rowkey, colkey);

                    for (int l = 0; l < ccount; l++)
                    {
                        // A missing array writes zeros in all sub-columns; a present one must have
                        // at least caption.Length entries.
                        if (value != null)
                        {
                            cells[i, j + l].PutValue(value[l]);
                        }
                        else
                        {
                            cells[i, j + l].PutValue(0);
                        }
                        cells[i, j + l].SetStyle(dataStyle);
                        // Marks the sub-column borders inside the key's block with hairlines.
                        SetLine(cells, i, j, l, ccount);
                    }

                    j += ccount;
                }
            }
            // i becomes the per-column sum row and i+1 the per-block sum row.
            j = 1;
            i++;

            foreach (string s in data.ColumnKeys)
            {
                cells[2, j].PutValue(s);

                for (int k = 0; k < ccount; k++)
                {
                    cells[2, j + k].SetStyle(dataStyle);
                    cells[i, j + k].SetStyle(dataStyle);
                    cells[i + 1, j + k].SetStyle(dataStyle);

                    SetLine(cells, 3, j, k, ccount);
                    SetLine(cells, i, j, k, ccount);
                    SetLine(cells, i + 1, j, k, ccount);
                    // Sums one sub-column from the first data row (R5) to the last (R{i}, the
                    // 0-based row i-1).
                    cells[i, j + k].R1C1Formula = "=SUM(R" + 5.ToString() + "C" + (j + k + 1).ToString() + ":R" + i.ToString() + "C" +
                                          (j + k + 1).ToString() + ")";
                    cells[3, j + k].PutValue(caption[k]);
                    cells.SetColumnWidth(j + k, 2);
                }
                // Sums the whole block of this key across all data rows. Example: j = 1 and 3
                // captions give R5C2:R{i}C4, the 0-based columns 1 to 3.
                cells[i + 1, j].R1C1Formula = "=SUM(R" + 5.ToString() + "C" + (j + 1).ToString() + ":R" + i.ToString() + "C" +
                                      (j + ccount).ToString() + ")";
                // The block sum and the key label each become one merged cell across the block.
                cells.Merge(i + 1, j, 1, ccount);
                cells.Merge(2, j, 1, ccount);
                cells[2, j].SetStyle(colHeadStyle);
                j += ccount;
            }
            cells[i, 0].SetStyle(dataStyle);
            cells[i, 0].PutValue(Resources.ExcelTools_Sum);
            cells[i + 1, 0].SetStyle(dataStyle);
            cells[i + 1, 0].PutValue(Resources.ExcelTools_Sum);
            cells[2, data.NumColumns * ccount + 1].SetStyle(colHeadStyle);
            cells[2, data.NumColumns * ccount + 1].PutValue(Resources.ExcelTools_Sum);
            cells[3, data.NumColumns * ccount + 1].SetStyle(dataStyle);
            cells[i, data.NumColumns * ccount + 1].SetStyle(dataStyle);
            // The grand total sums all data cells from R5 to R{i}; column 1 holds text and is
            // skipped, and the row-total column lies outside the range.
            cells[i + 1, data.NumColumns * ccount + 1].R1C1Formula = "=SUM(R" + 5.ToString() + "C" + 1.ToString() + ":R" + i.ToString() + "C" +
                                              (data.NumColumns * ccount + 1).ToString() + ")";
            cells[i + 1, data.NumColumns * ccount + 1].SetStyle(dataStyle);
            sheet.AutoFitColumn(0);
            sheet.AutoFitRow(2);
            sheet.AutoFitRow(3);

            InsertDefaultFooter(sheet);

            workbook.Save(filename);
        }

        /// <summary>
        /// i is the position of the cell within a block of colcount sub-columns. The first cell
        /// gets a hairline on its right, the last on its left and middle cells on both, so inner
        /// edges turn hairline while the outer edges keep their existing border. The style is read
        /// from the cell and written back so its other settings stay; with colcount 1 the single
        /// cell takes the first branch.
        /// </summary>
        private static void SetLine(global::Aspose.Cells.Cells cells, int row, int col, int i, int colcount)
        {
            Style style = cells[row, col + i].GetStyle();
            if (i == 0)
            {
                style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Hair;
            }
            else if (i + 1 == colcount)
            {
                style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Hair;
            }
            else
            {
                style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Hair;
                style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Hair;
            }
            cells[row, col + i].SetStyle(style);
        }

        /// <summary>
        /// Returns the first FileFormatType whose text from EnumToList ends with the extension,
        /// ignoring case. The "xls" test runs inside the loop, so for exactly "xls" the answer is
        /// Excel97To2003 unless the first entry already matched; that test is case-sensitive.
        /// Extensions that match nothing also get Excel97To2003.
        /// </summary>
        public static FileFormatType GetFormatByExtension(string extension)
        {
            foreach (KeyValuePair<FileFormatType, string> kv in ts_Tools.EnumToList<FileFormatType>())
            {
                if (kv.Value.ToUpper().EndsWith(extension.ToUpper()))
                {
                    return kv.Key;
                }
                if (extension == "xls")
                {
                    return FileFormatType.Excel97To2003;
                }
            }
            return FileFormatType.Excel97To2003;
        }

        /// <summary>
        /// DateTime formats go to ts_DateTime.GetPattern. The N0–N2, C and P codes, compared
        /// case-insensitively, map to Excel number formats; C appends the current thread culture's
        /// currency symbol, e.g. "#,##0.00 €" under a euro culture. Any other format, such as "N3"
        /// or "0.000", is returned unchanged.
        /// </summary>
        public static string DotNetFormatToExcelFormat(string dotNetFormat, Type type)
        {
            if (type == typeof(DateTime))
            {
                return ts_DateTime.GetPattern(dotNetFormat);
            }
            if (dotNetFormat.Equals("N2", StringComparison.OrdinalIgnoreCase))
            {
                return "#,##0.00";
            }
            if (dotNetFormat.Equals("N1", StringComparison.OrdinalIgnoreCase))
            {
                return "#,##0.0";
            }
            if (dotNetFormat.Equals("N0", StringComparison.OrdinalIgnoreCase))
            {
                return "#,##0";
            }
            if (dotNetFormat.Equals("C", StringComparison.OrdinalIgnoreCase))
            {
                return "#,##0.00 " + Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol;
            }
            if (dotNetFormat.Equals("P", StringComparison.OrdinalIgnoreCase))
            {
                return "0.00%";
            }
            return dotNetFormat;
        }

        /// <summary>
        /// Turns placeholders into Excel header/footer codes: &amp;D date, &amp;T time, &amp;P page
        /// number, &amp;N page count. "[Page]" never matches inside "[Pages]" because of its
        /// closing bracket, so the order of the replacements does not matter.
        /// </summary>
        public static string ReplaceKnownFieldsWithScriptCommands(string source)
        {
            var result = new StringBuilder(source);
            result.Replace("[Date]", "&D &T");
            result.Replace("[Page]", "&P");
            result.Replace("[Pages]", "&N");
            return result.ToString();
        }

        /// <summary>
        /// Joins the code strings of all elements with line breaks; a non-null format overrides
        /// each element's own Format.
        /// </summary>
        public static string GetHeaderOrFooterString(IList<TextElement> elements, [CanBeNull] TsFormat format = null)
        {
            return elements.JoinToString("\n",
                e => GetHeaderOrFooterString(e, format ?? e.Format));
        }

        /// <summary>
        /// Builds an Excel header/footer code string: &amp;"name" font, &amp;NN size as two digits,
        /// &amp;K with an RRGGBB colour, &amp;C or &amp;R alignment, then the style toggles. Each
        /// toggle is pushed onto a stack and written again after the text, which switches it off,
        /// in reverse order. Example: bold italic Arial 10 with text "Hi" gives
        /// &amp;"Arial"&amp;10&amp;B&amp;IHi&amp;I&amp;B.
        /// </summary>
        public static string GetHeaderOrFooterString(TextElement element, [CanBeNull] TsFormat format)
        {
      
            string text = ReplaceKnownFieldsWithScriptCommands(element.Text);
            var resetActions = new Stack<Action<StringBuilder>>();
            var b = new StringBuilder();
            if (format != null)
            {
                b.Append("&\"").Append(format.Font.Name).Append("\"");
                b.Append("&").Append(format.Font.SizeInPoints.ToString("00"));

                // Black and empty colours write no colour code.
                if (!format.ForeColor.ARGBEquals(Color.Empty) && !format.ForeColor.ARGBEquals(Color.Black))
                {
                    b.Append("&K").Append(ColorToHtmlHexadecimal(format.ForeColor).TrimStart('#'));
                }
                if (format.HorizontalAlignment == HAlign.Center)
                {
                    b.Append("&C");
                }
                else if (format.HorizontalAlignment == HAlign.Right)
                {
                    b.Append("&R");
                }

                if (format.Font.Bold)
                {
                    b.Append("&B");
                    resetActions.Push(b2 => b2.Append("&B"));
                }
                if (format.Font.Italic)
                {
                    b.Append("&I");
                    resetActions.Push(b2 => b2.Append("&I"));
                }
                if (format.Font.Underline)
                {
                    b.Append("&U");
                    resetActions.Push(b2 => b2.Append("&U"));
                }
                if (format.Font.Strikeout)
                {
                    b.Append("&S");
                    resetActions.Push(b2 => b2.Append("&S"));
                }
                if (format.Capitalized)
                {
                    // Capitalizing runs after field replacement; the inserted codes are already
                    // upper case, so they stay valid.
                    text = text.ToUpper();
                }
            }

            b.Append(text);
            while (resetActions.Count > 0)
            {
                resetActions.Pop()(b);
            }

            return b.ToString();
        }

        /// <summary>
        /// Alpha is dropped. Example: R 255, G 128, B 0 gives "#FF8000".
        /// </summary>
        public static string ColorToHtmlHexadecimal(Color color)
        {
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }
    }
}
