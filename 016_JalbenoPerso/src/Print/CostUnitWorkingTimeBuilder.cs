/*
 * Builds a printable pivot report of working time per cost unit. It loads the duty working-time
 * records for the chosen period and contracts and keeps either every record that has a cost unit
 * or only those of one cost unit. GetRowColFunction turns each record into a row key and a column
 * key, and PivotDataclassTable.Matrixplan sums the minutes per key pair. The matrix is then laid
 * into a table with a label column, a label row, a sum column and a sum row, and all values are
 * printed as hour strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Print
{
    public class CostUnitWorkingTimeBuilder
    {
        /// <summary>
        /// The two RowsCols values choose the key selectors for rows and columns. A null
        /// costUnitFilter keeps every record that has any cost unit; otherwise only records whose
        /// CostUnit compares equal to the filter are kept.
        /// </summary>
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter, RowsCols rowType, RowsCols colType, [CanBeNull] ts_DataCostUnit costUnitFilter)
        {
            var doc = new TsDocument();
            var desc = parameter.DescriptionOfSelection;
            var rowFunction = GetRowColFunction(rowType);
            var colFunction = GetRowColFunction(colType);
            var source = new ts_DataCostUnitWorkingTime_C(ts_evt.aktConnection, parameter.Period.Period, parameter.Contracts, ts_DataRosterType_C.GetArbeitsplan());
            // Duties are loaded here, before the filters below enumerate the source.
            source.LoadDuties();
            IList<ts_DataCostUnitWorkingTime> list;
            if (costUnitFilter == null)
            {
                // Records without a cost unit are dropped, so selectors that read n.CostUnit
                // directly, such as CostUnitName, do not meet a null cost unit.
                list = source.Where(n => n.CostUnit != null).ToList();
            }
            else
            {
                list = source.Where(n => n.CostUnit == costUnitFilter).ToList();
            }
            // The aggregator adds each record's Minutes to the running cell value. Each cell
            // therefore holds the total minutes of all records that share its row key and column
            // key.
            var plan = PivotDataclassTable.Matrixplan(list, rowFunction, colFunction, (d, inp) => d.Minutes + inp);
            // The page switches to landscape only when there are more than 8 data columns.
            doc.Landscape = plan.NumColumns > 8;
            // The paper width, less 24 and the 30 reserved for the label column, is split by
            // integer division over the data columns plus the sum column. For example, a width of
            // 210 with 5 columns gives (210 - 54) / 6 = 26, which is then capped to 20.
            var colwidth = ((int)doc.GetPaperWith() - 24 - 30) / (plan.NumColumns + 1);
            if (colwidth > 20)
            {
                colwidth = 20;
            }
            TsDocumentTools.AddHeader(doc, string.Format(Resources.RapportCostUnitWorkingTime_Header, rowType.ConvertToString() + "\\" + colType.ConvertToString(), desc), parameter.Period.ToString());
            // The table has two more columns and two more rows than the plan: one column for row
            // labels and one for row sums, one row for column headers and one for column sums.
            var table = new TableElement(doc, plan.NumColumns + 2, plan.NumRows + 2);
            TsDocumentTools.SetDefaultBorder(table);
            table.Format.Font = DefaultReportFonts.DefaultTableFont;
            table.Rows[0].Cells[0].Text = rowType.ConvertToString() + "\\" + colType.ConvertToString();
            table.Cols[0].ColWidth = 30d;
            table.Cols[table.Cols.Count - 1].ColWidth = colwidth;
            table.Cols[table.Cols.Count - 1].ColWidth = colwidth;
            table.Rows[0].Cells[table.Cols.Count - 1].Text = Resources.RapportCostUnitWorkingTime_SumText;
            table.Rows[table.Rows.Count - 1].Cells[0].Text = Resources.RapportCostUnitWorkingTime_SumText;
            table.Rows[0].Format.BackColor = Color.LightGray;
            table.Rows[table.Rows.Count - 1].Format.Font = new Font(DefaultReportFonts.DefaultTableFont, FontStyle.Bold);
            table.Cols[0].Format.BackColor = Color.LightGray;
            table.Cols[table.Cols.Count - 1].Format.Font = new Font(DefaultReportFonts.DefaultTableFont, FontStyle.Bold);

            var indexcols = 0;
            // Column positions start at 1 because column 0 holds the row labels. The value cells
            // filled later in GetRowData order use these same positions.
            foreach (var key in plan.ColumnKeys)
            {
                indexcols++;
                table.Rows[0].Cells[indexcols].Text = key;
                table.Cols[indexcols].ColWidth = colwidth;
                // The bottom row gets each column's total, taken from GetColumnData.
                table.Rows[table.Rows.Count - 1].Cells[indexcols].Text = plan.GetColumnData(key).Sum().ToHourString();
                table.Rows[table.Rows.Count - 1].Cells[indexcols].Format.HorizontalAlignment = HAlign.Right;
            }
            var indexrow = 0;
            foreach (var key in plan.RowKeys)
            {
                indexrow++;
                table.Rows[indexrow].Cells[0].Text = key;
            }
            // The grand total is built from the row sums and written to the bottom-right cell.
            var sum = 0;
            indexrow = 0;
            foreach (var key in plan.RowKeys)
            {
                indexrow++;
                indexcols = 0;
                var rowdata = plan.GetRowData(key);
                foreach (var data in rowdata)
                {
                    indexcols++;
                    table.Rows[indexrow].Cells[indexcols].Text = data.ToHourString();
                    table.Rows[indexrow].Cells[indexcols].Format.HorizontalAlignment = HAlign.Right;
                }
                var rowsum = rowdata.Sum();
                sum += rowsum;
                table.Rows[indexrow].Cells[table.Cols.Count - 1].Text = rowsum.ToHourString();
                table.Rows[indexrow].Cells[table.Cols.Count - 1].Format.HorizontalAlignment = HAlign.Right;
            }
            table.Rows[table.Rows.Count - 1].Cells[table.Cols.Count - 1].Text = sum.ToHourString();
            table.Rows[table.Rows.Count - 1].Cells[table.Cols.Count - 1].Format.HorizontalAlignment = HAlign.Right;

            doc.Elements.Add(table);
            doc.SetDefaultFooter();
            return doc;

        }


        /// <summary>
        /// Returns a key selector for one grouping; records that yield equal strings fall into the
        /// same pivot row or column. Any value not handled below throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Func<ts_DataCostUnitWorkingTime, string> GetRowColFunction(RowsCols type)
        {
            switch (type)
            {
                case RowsCols.Department:
                    return n => n.ShiftDay.ContractDepartment.WorkArea.Department.Name;
                case RowsCols.WorkArea:
                    // The department name prefixes the area name, so work areas with the same name
                    // in different departments stay separate.
                    return n => n.ShiftDay.ContractDepartment.WorkArea.Department.Name + "/" + n.ShiftDay.ContractDepartment.WorkArea.Name;
                case RowsCols.Week:
                    return n => string.Format(Resources.RapportCostUnitWorkingTime_CalendarWeekFormat, n.ShiftDay.Date.GetYearAndKWFromDate());
                case RowsCols.Month:
                    // The key is the year, the two-digit month number, and the culture's
                    // abbreviated month name in parentheses.
                    return n => n.ShiftDay.Date.ToString("yyyy MM (MMM.)");
                case RowsCols.MainGenre:
                    // The genre and production options look only at the cost unit's first
                    // production. Cost units without productions share one group with an empty
                    // key.
                    return n => n.CostUnit.Productions.Count == 0 ? string.Empty : n.CostUnit.Productions.First().Production.Genre.MainGenre.Name;
                case RowsCols.Genre:
                    return n => n.CostUnit.Productions.Count == 0 ? string.Empty : n.CostUnit.Productions.First().Production.Genre.Name;
                case RowsCols.Production:
                    return n => n.CostUnit.Productions.Count == 0 ? string.Empty : n.CostUnit.Productions.First().Production.Title;
                case RowsCols.CostUnitName:
                    return n => n.CostUnit.Description;
                case RowsCols.CostUnitNo:
                    return n => n.CostUnit.Number;
                case RowsCols.Person:
                    return n => n.ShiftDay.Contract.Person.KeyName;
                case RowsCols.Date:
                    return n => n.ShiftDay.Date.ToString("d") + ", " + n.ShiftDay.Date.ToString("ddd");
                case RowsCols.GuestEmployee:
                    return n => n.ShiftDay.Contract.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Temporary ? Resources.temporaryPersonnel : Resources.Personnel;
                case RowsCols.DateCostUnitName:
                    // The combined date keys guard against a null CostUnit, and a missing cost
                    // unit gives a key made of the date and a trailing space.
                    return n => n.ShiftDay.Date.ToString("d") + " " + (n.CostUnit == null ? string.Empty : n.CostUnit.Description);
                case RowsCols.DateCostUnitNo:
                    return n => n.ShiftDay.Date.ToString("d") + " " + (n.CostUnit == null ? string.Empty : n.CostUnit.Number);
                case RowsCols.DateProduction:
                    return n => n.ShiftDay.Date.ToString("d") + " " + (n.CostUnit == null || n.CostUnit.Productions.Count == 0 ? string.Empty : n.CostUnit.Productions.First().Production.Title);
            }
            throw new ArgumentOutOfRangeException();

        }


    }
}
