/*
 * Writes one department's plan-actual tables into the document in one of two layouts: a table per
 * contract with a row per day, or a table per day with a row per contract. Both layouts build
 * their tables with NewTable and fill the first two cells themselves. The plan, actual and
 * difference cells are left to WriteRow, whose returned difference is added to subTotal. subTotal
 * is passed in and returned, so the caller can carry a running total across departments.
 */
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;

namespace Jalbeno.Perso.Print
{
    public partial class PlanActualReportBuilder
    {
        /// <summary>One table a contract of the department, one row a day of the period (weekday, date, plan, actual, difference); returns the sum with the department's differences added.</summary>
        private int WriteDepartmentByContract(TsDocument doc, IGrouping<ts_DataDepartment, ts_DataContract> department, int subTotal)
        {
            foreach (var contract in department)
            {
                // The person's name comes before that contract's table. If Person is null, the
                // text element gets null.
                doc.Elements.Add(new TextElement(doc, contract.Person?.ToString()));
                var days = m_period.Days.ToList();
                var table = NewTable(doc, days.Count, Properties.Resources.PlanActualReport_ColumnDateCaption);
                // Row 0 holds the captions, so day i goes into row i + 1. WriteRow gets that same
                // row index.
                for (var i = 0; i < days.Count; i++)
                {
                    // "ddd" gives the abbreviated weekday name in the current culture.
                    table.Rows[i + 1].Cells[0].Text = days[i].ToString("ddd");
                    table.Rows[i + 1].Cells[1].Text = days[i].ToShortDateString();
                    subTotal += WriteRow(contract, table, i + 1, days[i]);
                }
            }

            return subTotal;
        }

        /// <summary>One table a day of the period, one row a contract of the department (person, date, plan, actual, difference); returns the sum with the department's differences added.</summary>
        private int WriteDepartmentByDate(TsDocument doc, IGrouping<ts_DataDepartment, ts_DataContract> department, int subTotal)
        {
            var contracts = department.ToList();
            foreach (var day in m_period.Days)
            {
                // "dddd, d" heads each day's table with the full weekday name and the day of the
                // month.
                doc.Elements.Add(new TextElement(doc, day.ToString("dddd, d")));
                var table = NewTable(doc, contracts.Count, Properties.Resources.PlanActualReport_ColumnPersonCaption);
                for (var i = 0; i < contracts.Count; i++)
                {
                    // A contract without a person leaves the first cell's text null.
                    table.Rows[i + 1].Cells[0].Text = contracts[i].Person?.ToString();
                    table.Rows[i + 1].Cells[1].Text = day.ToShortDateString();
                    subTotal += WriteRow(contracts[i], table, i + 1, day);
                }
            }

            return subTotal;
        }

        private static TableElement NewTable(TsDocument doc, int rows, string firstCaption)
        {
            // There are five columns (first caption, date, plan, actual, difference) and rows + 1
            // rows for the caption row. Column 1's caption cell is never set, so the date column
            // has no heading.
            var table = new TableElement(doc, 5, rows + 1) { Format = { Font = DefaultReportFonts.DefaultTableFont } };
            TsDocumentTools.SetDefaultBorder(table);
            table.Rows[0].Cells[0].Text = firstCaption;
            table.Rows[0].Cells[2].Text = Properties.Resources.PlanActualReport_ColumnPlanCaption;
            table.Rows[0].Cells[3].Text = Properties.Resources.PlanActualReport_ColumnActualCaption;
            table.Rows[0].Cells[4].Text = Properties.Resources.PlanActualReport_SumDiff;
            // The table is added after the caption text element its caller already added, so it
            // prints directly below that heading.
            doc.Elements.Add(table);
            return table;
        }
    }
}
