/*
 * Builds a pivot-table report of summed bonus values, grouped on one axis by the label that
 * `rowType` selects and on the other by the label that `colType` selects. `GetRowColFunction`
 * turns each grouping choice into a function that yields a text label for one bonus record.
 * `PivotDataclassTable.MatrixplanGeneric` uses those labels as keys and adds up `BonusValue` per
 * cell. `CreateDocument` then copies the matrix into a table framed by a header row, a label
 * column, a sum row and a sum column. Last comes a grand total computed from the row sums.
 */
namespace Jalbeno.Perso.Print
{
    using System;
    using System.Linq;
    using System.Drawing;
    using Core;
    using DataClasses;
    using DataClasses.Global;
    using DataClasses.Perso;
    using Framework.Document;
    using Framework.Enums;
    using Framework.Matrix;
    using DataClasses.Personal;
    using Framework.Tools;
    using Properties;

    /// <summary>
    /// builder für den Zulagen je Kostenstelle Bericht
    /// </summary>
    public class ExtraPayPerCostUnitBuilder
    {
        /// <summary>
        /// erstellt das Dokument
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Framework.Document.TsDocument CreateDocument(RalviViaDocumentParameter parameter, RowsCols rowType, RowsCols colType)
        {
            // Registers the selected contracts in the data cache before the bonus query, which is
            // given the same contract list.
            ts_evt.DataCache.AddRangeDataClass<ts_DataContract>(parameter.Contracts);

            var rowFunction = GetRowColFunction(rowType);
            var colFunction = GetRowColFunction(colType);

            // The column function is passed before the row function. The accumulator adds each
            // record's `BonusValue` to the running cell value, so a cell holds the total for its
            // row and column label pair.
            var matrix = PivotDataclassTable.MatrixplanGeneric<String, String, Double, ts_DataBonusRosterData>(
                new ts_DataBonusRosterData_C(ts_evt.aktConnection, parameter.Period.Period, parameter.Contracts, null), 
                colFunction, 
                rowFunction,
                (d, inp) => d.BonusValue + inp,
                null,
                null);

            // Wide matrices with more than 8 data columns switch the page to landscape.
            var document = new Framework.Document.TsDocument { Landscape = matrix.NumColumns > 8};
            // Splits the paper width, less 24 and less the 30 given to the label column, evenly
            // among the data columns plus the sum column, using integer division. For example, a
            // width of 190 with 10 data columns gives (190 - 54) / 11 = 12.
            var columnWith = ((Int32)document.GetPaperWith() - 24 - 30) / (matrix.NumColumns + 1);
            if (columnWith > 20)
                columnWith = 20;

            document.AddHeader(String.Format(Resources.RapportExtraPayPerCostUnit_Header, rowType.ConvertToString() + "/" + colType.ConvertToString(), parameter.DescriptionOfSelection), parameter.Period.ToString());
            document.Elements.Add(new TextElement(document, "\n"));
            // The table is two cells larger than the matrix in each direction: the first column
            // holds row labels, the last column holds row sums, the first row holds column headers
            // and the last row holds column sums.
            var table = new TableElement(document, matrix.NumColumns + 2, matrix.NumRows + 2) {Format = {Font = DefaultReportFonts.DefaultTableFont}};
            table.SetDefaultBorder();
            table.Rows[0].Cells[0].Text = rowType.ConvertToString() + "/" + colType.ConvertToString();
            table.Rows[0].Format.Font = DefaultReportFonts.DefaultTableHeaderFont;
            table.Cols[0].ColWidth = 30;
            table.Cols[table.Cols.Count - 1].ColWidth = columnWith;

            table.Rows[0].Cells[table.Cols.Count - 1].Text = Resources.RapportExtraPayPerCostUnit_SumText;
            table.Rows[table.Rows.Count - 1].Cells[0].Text = Resources.RapportExtraPayPerCostUnit_SumText;
            table.Rows[0].Format.BackColor = Color.LightGray;
            table.Rows[table.Rows.Count-1].Format.Font = new Font(DefaultReportFonts.DefaultTableHeaderFont, FontStyle.Bold);
            table.Cols[0].Format.BackColor = Color.LightGray;
            table.Cols[table.Cols.Count - 1].Format.Font = new Font(DefaultReportFonts.DefaultTableHeaderFont, FontStyle.Bold);

            // Data columns start at index 1 because index 0 is the label column. In the format
            // "0.0#;-0.0#;#" the third section prints zero as an empty cell, so 12.345 becomes
            // "12.35", -3 becomes "-3.0" and 0 becomes "".
            var colNr = 0;
            foreach (var colKey in matrix.ColumnKeys)
            {
                colNr++;
                table.Rows[0].Cells[colNr].Text = colKey;
                table.Cols[colNr].ColWidth = columnWith;
                table.Rows[table.Rows.Count-1].Cells[colNr].Text = matrix.GetColumnData(colKey).Sum().ToString("0.0#;-0.0#;#");
                table.Rows[table.Rows.Count-1].Cells[colNr].Format.HorizontalAlignment = HAlign.Center;
            }

            var rowNr = 0;
            foreach (var rowKey in matrix.RowKeys)
            {
                rowNr++;
                table.Rows[rowNr].Cells[0].Text = rowKey;
            }

            // Grand total, built from the row sums and written into the bottom-right cell.
            var sum = 0d;

            rowNr = 0;
            foreach (var rowKey in matrix.RowKeys)
            {
                rowNr++;
                colNr = 0;
                var rowData = matrix.GetRowData(rowKey);
                // Values are placed by position, so the order of each row's data is matched to the
                // order of `ColumnKeys` by index.
                foreach (var rowValue in rowData)
                {
                    colNr++;
                    table.Rows[rowNr].Cells[colNr].Text = rowValue.ToString("0.0#;-0.0#;#");
                    table.Rows[rowNr].Cells[colNr].Format.HorizontalAlignment = HAlign.Center;
                }

                var sumRow = rowData.Sum();
                sum += sumRow;

                table.Rows[rowNr].Cells[table.Cols.Count - 1].Text = sumRow.ToString("0.0#;-0.0#;#");
                table.Rows[rowNr].Cells[table.Cols.Count - 1].Format.HorizontalAlignment = HAlign.Center;
            }

            table.Rows[table.Rows.Count - 1].Cells[table.Cols.Count - 1].Text = sum.ToString("0.0#;-0.0#;#");
            table.Rows[table.Rows.Count - 1].Cells[table.Cols.Count - 1].Format.HorizontalAlignment = HAlign.Center;

            document.Elements.Add(table);
            document.SetDefaultFooter();

            return document;
        }

        /// <summary>
        /// Get the row col functions
        /// </summary>
        /// <param name="type">the function type</param>
        /// <returns>The row col functions</returns>
        public static Func<ts_DataBonusRosterData, String> GetRowColFunction(RowsCols type)
        {
            // Each case returns a lambda that labels one bonus record. Records with equal labels
            // fall into the same row or column of the pivot. Any value not listed throws
            // `ArgumentOutOfRangeException`.
            switch (type)
            {
                case RowsCols.Department:
                    // When no contract department is found for the record's date, the
                    // null-conditional makes the label null.
                    return n => n.Contract.GetContractDepartment(Date.FromDateTime(n.Date))?.WorkArea.Department.Name;

                case RowsCols.WorkArea:
                    return n => n.Contract.GetContractDepartment(Date.FromDateTime(n.Date))?.WorkArea.Name;

                case RowsCols.Week:
                    // The label is the year and calendar-week value returned by
                    // `GetYearAndKWFromDate`, followed by ". KW".
                    return n => n.Date.GetYearAndKWFromDate() + ". KW";

                case RowsCols.Month:
                    // The label is the year, then the two-digit month, then the abbreviated month
                    // name in parentheses.
                    return n => n.Date.ToString("yyyy MM (MMM.)");

                case RowsCols.MainGenre:
                    // Only the first production attached to the cost unit is used. A missing cost
                    // unit or an empty production list gives an empty label.
                    return n => n.CostUnit == null || n.CostUnit.Productions.Count == 0 ? String.Empty : n.CostUnit.Productions[0].Production.Genre.MainGenre.Name;

                case RowsCols.Genre:
                    return n => n.CostUnit == null || n.CostUnit.Productions.Count == 0 ? String.Empty : n.CostUnit.Productions[0].Production.Genre.Name;

                case RowsCols.Production:
                    return n => n.CostUnit == null || n.CostUnit.Productions.Count == 0 ? String.Empty : n.CostUnit.Productions[0].Production.Title;

                case RowsCols.CostUnitName:
                    return n => n.CostUnit != null ? n.CostUnit.Description : String.Empty;

                case RowsCols.CostUnitNo:
                    return n => n.CostUnit != null ? n.CostUnit.Number : String.Empty;

                case RowsCols.Date:
                    // The label is the short date plus the abbreviated day name, so each calendar
                    // day forms its own group.
                    return n => n.Date.ToString("d") + ", " + n.Date.ToString("ddd.");

                case RowsCols.Person:
                    return n => n.Contract.Person.KeyName;

                case RowsCols.GuestEmployee:
                    // Splits records into two groups only. Temporary contract types get the temps
                    // text, and every other category gets the employee text.
                    return n => n.Contract.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Temporary ? Resources.RapportExtraPayPerCostUnit_GetRowColFunction_TempsText : Resources.RapportExtraPayPerCostUnit_GetRowColFunction_EmployeeText;

                case RowsCols.DateCostUnitName:
                    // These combined cases prefix the short date, so the same cost unit or
                    // production on different days gives separate labels.
                    return n => n.Date.ToString("d") + " " + (n.CostUnit != null ? n.CostUnit.Description : String.Empty);

                case RowsCols.DateCostUnitNo:
                    return n => n.Date.ToString("d") + " " + (n.CostUnit != null ? n.CostUnit.Number : String.Empty);

                case RowsCols.DateProduction:
                    return n => n.Date.ToString("d") + " " + (n.CostUnit == null || n.CostUnit.Productions.Count == 0 ? String.Empty : n.CostUnit.Productions[0].Production.Title);

                case RowsCols.Bonus:
                    return n => n.BonusType.Name;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
