/*
 * Builds a printable A4 report of working hours and wages per person from duty-roster entries,
 * with subtotal rows and a grand total. CreateDocument loads the entries for a period and a set of
 * contracts through GetData, adds a header, builds a four-column table, fills it and appends it
 * with a footer. FillTableWithData nests the entries either by day and then work area (method 0)
 * or by work area and then day (method 1). Within each inner group it writes one row per entry,
 * sorted by person name, then subtotal rows, then one total row. Each row's wage is the rate from
 * GetHourlyRate multiplied by the entry's minutes after MinutesToHour converts them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Drawing;

using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Enums;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Print
{
    public class WorkingHoursReportBuilder
    {
        /// <summary>
        /// Used for all four page margins in GetNewDocument.
        /// </summary>
        const double _margin = 12.5;
        /// <summary>
        /// Standard numeric format with two decimal places, used for every hours cell.
        /// </summary>
        const string _NFor2 = "N2";
        /// <summary>
        /// Standard numeric format with the current culture's default number of decimals, used for
        /// rates and wages.
        /// </summary>
        const string _N = "N";

        public static string Caption
        {
            get { return Resources.WorkingHoursReport_Caption; }
        }

        /// <summary>
        /// The table is filled completely before it is added to the document, and the footer is set
        /// last. dataGroupingMethod selects the nesting: 0 is day then work area, and 1 is work
        /// area then day. Any other value leaves only the header row and a grand total row of
        /// zeros.
        /// </summary>
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter, int dataGroupingMethod)
        {
            var document = GetNewDocument();
            var list = GetData(parameter.Period.Period, parameter.Contracts);

            // The title is the caption joined with the selection description, and the second
            // header text is the period's string form.
            TsDocumentTools.AddHeader(document, Caption.AddWithSpace(parameter.DescriptionOfSelection), parameter.Period.ToString());

            var table = GetTable(document);
            FillTableWithData(list, table, dataGroupingMethod);

            document.Elements.Add(table);
            document.SetDefaultFooter();

            return document;
        }

        /// <summary>
        /// Portrait A4 with equal margins on all sides.
        /// </summary>
        static TsDocument GetNewDocument()
        {
            return new TsDocument()
            {
                PaperKind = PaperKind.A4,
                Landscape = false,
                PageMargins = new TsPageMargins()
                {
                    Top = _margin,
                    Bottom = _margin,
                    Left = _margin,
                    Right = _margin
                }
            };
        }

        /// <summary>
        /// Creates the table with four columns and one row, which becomes the caption row at index
        /// 0. FillTableWithData writes cells 0 to 3 in this same order: person, hours, hourly wage,
        /// wage. The widths add up to 150.
        /// </summary>
        static TableElement GetTable(TsDocument document)
        {
            const int cols = 4;
            var table = new TableElement(document, cols, 1);
            table.Format.Font = ts_evt.DefaultFontTable;
            TsDocumentTools.SetDefaultBorder(table);

            table.Rows[0].Format.Font = DefaultReportFonts.DefaultHeaderFont;
            table.Rows[0].Cells[0].Text = Resources.WorkingHoursReport_PersonColumnCaption;
            table.Rows[0].Cells[1].Text = Resources.WorkingHoursReport_HoursColumnCaption;
            table.Rows[0].Cells[2].Text = Resources.WorkingHoursReport_HourlyWageColumnCaption;
            table.Rows[0].Cells[3].Text = Resources.WorkingHoursReport_WageColumnCaption;

            table.Cols[0].ColWidth = 60;
            table.Cols[1].ColWidth = 30;
            table.Cols[2].ColWidth = 30;
            table.Cols[3].ColWidth = 30;

            return table;
        }

        /// <summary>
        /// row starts at 0, the caption row. Every block increments row before AddNewRows(1), so
        /// row always points at the row just appended. In method 0, for example, the first day
        /// header is row 1, the first work-area header is row 2 and the first person is row 3.
        /// </summary>
        void FillTableWithData(IEnumerable<ts_DataDutyRoster> list, TableElement table, int dataGroupingMethod)
        {
            Color color1 = Color.DarkGray;
            Color color2 = Color.LightGray;
            var row = 0;
            int totalTotalTime = 0;
            double totalTotalWage = 0;
            //group by day
            if (dataGroupingMethod == 0)
            {
                // GroupBy keeps groups in order of first appearance and nothing sorts the keys.
                // Days and work areas therefore appear in the order the data source yields them.
                foreach (var dateGroup in list.GroupBy(n => n.Date))
                {
                    //create a day header
                    row++;
                    table.AddNewRows(1);
                    table.Rows[row].Format.Font = DefaultReportFonts.DefaultHeaderFont;
                    table.Rows[row].Format.HorizontalAlignment = HAlign.Center;
                    table.Rows[row].Format.BackColor = color1;
                    // Spanning all four columns makes the header a single full-width cell.
                    table.Rows[row].Cells[0].ColSpan = 4;
                    // "ddd" gives the abbreviated day name, so the header reads as that
                    // abbreviation followed by the culture's short date.
                    table.Rows[row].Cells[0].Text = dateGroup.Key.Date.ToString("ddd") + " " + dateGroup.Key.Date.ToShortDateString();

                    //group by workarea
                    var sumMinute = 0;
                    double sumWage = 0;
                    // Day totals are built from these work-area subtotals, not from the entries
                    // directly.
                    foreach (var workAreaGroup in dateGroup.GroupBy(n => n.ContractDepartment.WorkArea))
                    {
                        //create a header for the work area
                        row++;
                        table.AddNewRows(1);
                        table.Rows[row].Cells[0].ColSpan = 4;
                        table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);
                        table.Rows[row].Format.BackColor = color2;
                        table.Rows[row].Cells[0].Text = workAreaGroup.Key.Name;

                        //find all dutyrosters to the contract
                        //and create rows and cells
                        var minutesSum = 0;
                        double wageSum = 0;
                        // Only the people inside each work-area group are sorted by name. Groups
                        // themselves are not sorted.
                        foreach (var item in workAreaGroup.OrderBy(v => v.Contract.PersonName))
                        {
                            row++;
                            table.AddNewRows(1);

                            double thisWage = 0;
                            double thisHourlyWage = 0;

                            // Minutes are summed as whole integers and converted only on the sum
                            // row. Because each person row rounds separately, the shown row hours
                            // may not add up exactly to the shown subtotal.
                            minutesSum += item.TotalWorkingMinutes;
                            thisHourlyWage = GetHourlyRate(item);
                            // With a rate of 20 and a converted value of 1.5, the wage is 30. This
                            // unrounded double is added to wageSum, and rounding happens only when
                            // it is formatted.
                            thisWage = thisHourlyWage * item.TotalWorkingMinutes.MinutesToHour();
                            wageSum += thisWage;

                            table.Rows[row].Cells[0].Text = item.Contract.PersonName;
                            table.Rows[row].Cells[1].Text = item.TotalWorkingMinutes.MinutesToHour().ToString(_NFor2);
                            table.Rows[row].Cells[2].Text = thisHourlyWage.ToString(_N);
                            table.Rows[row].Cells[3].Text = thisWage.ToString(_N);
                        }

                        //calc sum row per work area
                        row++;
                        table.AddNewRows(1);
                        table.Rows[row].Cells[0].Text = string.Format(Resources.WorkingHoursReport_SumFormat, workAreaGroup.Key.Name);
                        table.Rows[row].Cells[1].Text = minutesSum.MinutesToHour().ToString(_NFor2);
                        // The rate column shows a dash on sum rows because the rows above can have
                        // different rates.
                        table.Rows[row].Cells[2].Text = " -";
                        table.Rows[row].Cells[3].Text = wageSum.ToString(_N);

                        table.Rows[row].Format.BackColor = color2;
                        table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);

                        // Work-area subtotals roll up into the day totals, and the day totals are
                        // added to the grand total when each day ends.
                        sumMinute += minutesSum;
                        sumWage += wageSum;
                    }

                    row++;
                    table.AddNewRows(1);
                    table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);
                    table.Rows[row].Cells[0].Text = string.Format(Resources.WorkingHoursReport_SumFormat, dateGroup.Key.Date.ToString("ddd") + " " + dateGroup.Key.Date.ToShortDateString());
                    table.Rows[row].Cells[1].Text = sumMinute.MinutesToHour().ToString(_NFor2);
                    table.Rows[row].Cells[2].Text = " -";
                    table.Rows[row].Cells[3].Text = sumWage.ToString(_N);
                    table.Rows[row].Format.BackColor = color1;
                    // Only day totals feed the grand total in this mode, so nothing is counted
                    // twice.
                    totalTotalTime += sumMinute;
                    totalTotalWage += sumWage;
                }
            }

            //group by contract department
            if (dataGroupingMethod == 1)
            {
                // Mirror of the method 0 block with the nesting swapped. Work-area headers use a
                // 12-point bold font and day headers use the table font in bold.
                foreach (var workAreaGroup in list.GroupBy(n => n.ContractDepartment.WorkArea))
                {
                    //create a header for the contract departement
                    row++;
                    table.AddNewRows(1);
                    table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable.FontFamily, 12, FontStyle.Bold);
                    table.Rows[row].Format.HorizontalAlignment = HAlign.Center;
                    table.Rows[row].Format.BackColor = color1;
                    table.Rows[row].Cells[0].ColSpan = 4;
                    table.Rows[row].Cells[0].Text = workAreaGroup.Key.Name;

                    //group by day
                    var minuteWorkAreasum = 0;
                    double wageWorkAreasum = 0;
                    foreach (var dateGroup in workAreaGroup.GroupBy(n => n.Date))
                    {
                        //create a day header
                        row++;
                        table.AddNewRows(1);
                        table.Rows[row].Cells[0].ColSpan = 4;
                        table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);
                        table.Rows[row].Format.BackColor = color2;
                        // Same date label as the method 0 day header, so both modes show days
                        // identically.
                        table.Rows[row].Cells[0].Text = dateGroup.Key.Date.ToString("ddd") + " " + dateGroup.Key.Date.ToShortDateString();

                        //find all dutyrosters to the contract
                        //and create rows and cells
                        var sumMinute = 0;
                        double sumWage = 0;
                        foreach (var item in dateGroup.OrderBy(v => v.Contract.PersonName))
                        {
                            row++;
                            table.AddNewRows(1);
                            double thisWage = 0;
                            double thisHourlyWage = 0;
                            sumMinute += item.TotalWorkingMinutes;
                            thisHourlyWage = GetHourlyRate(item);
                            thisWage = thisHourlyWage * item.TotalWorkingMinutes.MinutesToHour();
                            sumWage += thisWage;

                            table.Rows[row].Cells[0].Text = item.Contract.PersonName;
                            table.Rows[row].Cells[1].Text = item.TotalWorkingMinutes.MinutesToHour().ToString(_NFor2);
                            table.Rows[row].Cells[2].Text = thisHourlyWage.ToString(_N);
                            table.Rows[row].Cells[3].Text = thisWage.ToString(_N);
                        }

                        //calc sum row per day
                        row++;
                        table.AddNewRows(1);
                        table.Rows[row].Cells[0].Text = string.Format(Resources.WorkingHoursReport_SumFormat, dateGroup.Key.Date.ToString("ddd") + " " + dateGroup.Key.Date.ToShortDateString());
                        table.Rows[row].Cells[1].Text = sumMinute.MinutesToHour().ToString(_NFor2);
                        table.Rows[row].Cells[2].Text = " -";
                        table.Rows[row].Cells[3].Text = sumWage.ToString(_N);
                        table.Rows[row].Format.BackColor = color2;
                        table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);


                        // Day subtotals roll up into the work-area totals, which are then added to
                        // the grand total.
                        minuteWorkAreasum += sumMinute;
                        wageWorkAreasum += sumWage;
                    }

                    row++;
                    table.AddNewRows(1);
                    table.Rows[row].Cells[0].Text = string.Format(Resources.WorkingHoursReport_SumFormat, workAreaGroup.Key.Name);
                    table.Rows[row].Cells[1].Text = minuteWorkAreasum.MinutesToHour().ToString(_NFor2);
                    table.Rows[row].Cells[2].Text = " -";
                    table.Rows[row].Cells[3].Text = wageWorkAreasum.ToString(_N);
                    table.Rows[row].Format.BackColor = color1;
                    totalTotalTime += minuteWorkAreasum;
                    totalTotalWage += wageWorkAreasum;
                }
            }


            //total sum row
            row++;
            table.AddNewRows(1);
            table.Rows[row].Format.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);
            table.Rows[row].Format.BackColor = Color.LightGray;
            table.Rows[row].Cells[0].Text = Resources.WorkingHoursReport_TotalSum;
            table.Rows[row].Cells[1].Text = totalTotalTime.MinutesToHour().ToString(_NFor2);
            table.Rows[row].Cells[2].Text = "- ";
            table.Rows[row].Cells[3].Text = totalTotalWage.ToString(_N);
        }

        /// <summary>
        /// The filter limits entries to the period and the given contracts, sets NoEmpty, and uses
        /// the roster type returned by GetArbeitsplan. The returned object is built on
        /// ts_evt.aktConnection and is only enumerated later, by the grouping in FillTableWithData.
        /// </summary>
        IEnumerable<ts_DataDutyRoster> GetData(Zeitraum period, IList<ts_DataContract> contracts)
        {
            var filter = new DienstplanFilter(period)
            {
                Contracts = contracts, 
                NoEmpty = true, 
                DutyRosterType = ts_DataRosterType_C.GetArbeitsplan()
            };
            return new ts_DataDutyRoster_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// The parameter is a single roster entry. The rate comes from the first salary rule on the
        /// entry's contract that has a salary, is effective on the entry's date, and has SalaryPro
        /// equal to Stunden. If several rules match, their list order decides which one is used.
        /// </summary>
        double GetHourlyRate(ts_DataDutyRoster contracts)
        {
            var hourlyWage = 0.0;

            var salaryRule = contracts.Contract.ContractSalaryRules
                .FirstOrDefault(n => n.HasSalary
                                     && n.EffectivPeriod.ContainsDate(contracts.Date) &&
                                     n.SalaryPro == ts_DataContractEngagement.eVAbrechnung.Stunden);
            // With no matching hourly rule, the rate is 0, so that person's wage prints as 0 while
            // their hours still count.
            if (salaryRule == null) return hourlyWage;

            hourlyWage = salaryRule.SalaryValue.Value;
            // Without a salary level, the rule's own value is the whole rate.
            if (salaryRule.SalaryLevel == null) return hourlyWage;

            // Picks the first level entry valid on the entry's date. If none is valid, the base
            // value stays unchanged.
            var salaryLevel = salaryRule.SalaryLevel.SalaryLevelData
                .FirstOrDefault(n => n.ValidPeriod.ContainsDate(contracts.Date));
            if (salaryLevel == null) return hourlyWage;

            // Both the level's hourly and daily rates are added to the base value. For example, a
            // base of 15, an hourly rate of 2 and a daily rate of 1 give 18.
            hourlyWage += salaryLevel.HourlyRate + salaryLevel.DailyRate;

            return hourlyWage;
        }
    }
}
