/*
 * Builds a monthly time-account report for a set of contracts, grouped by the department each
 * contract belongs to in the report period. CreateDocument either mail-merges the rows into a
 * template or lays out a table with a header, one row per contract, a sum row per department and,
 * for several departments, a grand total. GetTimeAccountRows builds two sum lists per department,
 * one for the prior month and one for the report month, and GetData turns them into a
 * TimeAccountRow per contract. GetDataColArray and GetTable must produce the same column layout,
 * and both use GetColumnCount for it. Row building reads m_parameter, so CreateDocument has to set
 * it first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
using Jalbeno.Perso.Report;
using Jalbeno.Perso.Rapport;
using Formulas = Jalbeno.DataClasses.Formulas.Formulas;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// Turns contracts, a report month and the chosen time accounts into a printable document; one
    /// instance keeps the last parameter it was given.
    /// </summary>
    public class TimeAccountReportBuilder
    {
        #region Private Fields

        /// <summary>
        /// Output service handed to the template when a mail-merge template is used.
        /// </summary>
        readonly IDocumentOutputService m_dos;

        /// <summary>
        /// Fixed leading columns: personnel number, name and weekly working time; account columns
        /// begin at index 3.
        /// </summary>
        const int c_peronNoCol = 0;
        const int c_nameCol = 1;
        const int c_weekWtCol = 2;

        #endregion

        #region Private Properties

        /// <summary>
        /// Set by CreateDocument and read by GetData and GetDataColArray for the report period, so
        /// row building needs it set beforehand.
        /// </summary>
        RalviViaDocumentParameter m_parameter;

        #endregion

        #region Public Properties

        public static string Caption => Resources.TimeAccountReport_Caption;

        #endregion

        #region Constructors

        public TimeAccountReportBuilder(IDocumentOutputService dos)
        {
            m_dos = dos;
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Groups contracts by the department qs finds for the period; contracts with no department
        /// in that period do not appear in any group.
        /// </summary>
        static ILookup<ts_DataDepartment, ts_DataContract> GetLookup(IList<ts_DataContract> contracts,
            Zeitraum period)
        {
            return (from n in qs(contracts, period)
                    select n).ToLookup(n => n.Item2, n => n.Item1);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Yields rows department by department; GetTimeAccountRows runs over the contracts of
        /// each group only.
        /// </summary>
        public IEnumerable<TimeAccountRow> GetDataForMerge(RalviViaDocumentParameter parameter,
            TimeAccountReportSettingsModel settings)
        {
            // The rows come from GetData, which reads m_parameter, so this depends on a prior
            // CreateDocument call on this instance.
            ILookup<ts_DataDepartment, ts_DataContract> lookup = GetLookup(parameter.Contracts, parameter.Period.Period);

            foreach (IGrouping<ts_DataDepartment, ts_DataContract> item in lookup)
            {
                foreach (TimeAccountRow temp in GetTimeAccountRows(item.Key, item.ToList(),
                    parameter.Period.PeriodMonth, settings.Accounts))
                {
                    yield return temp;
                }
            }
        }

        /// <summary>
        /// Wraps the merged rows in a converter and applies the template's paper, orientation,
        /// margins and font instead of the fixed layout from GetNewDocument.
        /// </summary>
        TsDocument CreateMailMergedDocumentWithRegions(ts_DataTemplate template,
            IEnumerable<TimeAccountRow> converterdatalist)
        {
            var document = new TsDocument
            {
                UsePaperKindFromTemplate = true,
                UseLandscapeFromTemplate = true,
                UseMarginsFromTemplate = true,
                UseTemplateFont = true,
                MailMergeOptions = new TsDocumentMailMergeOptions()
            };

            var converter =
                new TimeAccountReportConverter(new TimeAccountReportData(converterdatalist));
            document.SetTemplate(m_dos, template);
            // This assignment replaces the options object set in the initializer, so only these
            // two settings stay in force.
            document.MailMergeOptions = new TsDocumentMailMergeOptions
            {
                MailMergeChildConverter = true,
                FieldConverter = converter
            };
            return document;
        }

        /// <summary>
        /// With a template the rows are merged into it; otherwise a table is built with two header
        /// rows, optional department heading rows, contract rows, department sums and a grand
        /// total.
        /// </summary>
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter,
            TimeAccountReportSettingsModel settings)
        {
            // Must come before any row is built, because GetData and GetDataColArray read the
            // period from this field.
            m_parameter = parameter;
            ILookup<ts_DataDepartment, ts_DataContract> lookup = GetLookup(parameter.Contracts, parameter.Period.Period);

            if (settings.Template != null)
            {
                var datalist = GetDataForMerge(parameter, settings).ToList();
                return CreateMailMergedDocumentWithRegions(settings.Template, datalist);
            }

            TsDocument document = GetNewDocument();

            // The header lists every department name joined by ", " after the caption, and the
            // report month goes in the second header slot.
            string abtName = lookup.JoinToString(", ", n => n.Key.Name);
            TsDocumentTools.AddHeader(document, Caption.AddWithSpace(abtName), parameter.Period.PeriodMonth.ToString());

            IList<ts_DataTimeAccount> columns = settings.Accounts;
            var mainTable = GetTable(parameter.Period.PeriodMonth, document, settings);
            // Adds up the department sum rows after their weekly values have been averaged, for
            // the grand total.
            var cumulativeSum = new double[mainTable.Cols.Count];

            foreach (IGrouping<ts_DataDepartment, ts_DataContract> item in lookup)
            {
                var sum = new double[mainTable.Cols.Count];

                // A grey heading row that spans the whole width is added only when there is more
                // than one department and contract rows are shown.
                if (lookup.Count > 1 && !settings.OnlyDepartmentSum)
                {
                    RowElement row = mainTable.AddNewRow();
                    row.Cells[0].Text = item.Key.Name;
                    row.Cells[0].Format.HorizontalAlignment = HAlign.Left;
                    row.Cells[0].ColSpan = mainTable.Cols.Count;
                    row.Cells[0].Format.BackColor = Color.LightGray;
                }

                // Counts the contracts with a positive weekly time, so contracts with no weekly
                // value do not pull the department average down.
                int divider = 0;
                IEnumerable<TimeAccountRow> r = GetTimeAccountRows(item.Key, item.ToList(),
                    parameter.Period.PeriodMonth, columns);

                foreach (TimeAccountRow temp in r)
                {
                    // The array has one slot per table column; slots 0 and 1 stay zero and are
                    // never written to a cell.
                    double[] doubleArray = GetDataColArray(temp, sum.Length, settings.AddHourColumnForDayUnit);

                    if (temp.Weekly > 0)
                    {
                        divider++;
                    }

                    AddSum(doubleArray, ref sum);

                    if (!settings.OnlyDepartmentSum)
                    {
                        AddRow(mainTable, temp.Contract, doubleArray);
                    }
                }

                // The department sum row is added even when contract rows are hidden; its label
                // spans the personnel number and name columns.
                RowElement sumRow = mainTable.AddNewRow();
                sumRow.Cells[0].Text = item.Key.Name;
                sumRow.Cells[0].ColSpan = 2;
                sumRow.Cells[0].Format.HorizontalAlignment = HAlign.Left;

                if (!settings.OnlyDepartmentSum)
                {
                    sumRow.Cells[0].Format.Font = new Font(sumRow.Cells[0].Format.Font, FontStyle.Bold);
                }

                // The weekly column shows an average, not a total: weekly values 40, 20 and 0 give
                // a sum of 60 and a divider of 2, so 30 is shown; with no positive value the
                // column keeps the plain sum.
                if (divider > 0)
                {
                    sum[c_weekWtCol] = sum[c_weekWtCol] / divider;
                }

                SetCellValues(sumRow, sum);

                // Added after averaging, so the grand total holds the sum of the department
                // averages in the weekly column.
                AddSum(sum, ref cumulativeSum);
            }

            if (lookup.Count > 1)
            {
                RowElement sumRow = mainTable.AddNewRow();
                sumRow.Cells[0].Text = "Summe";
                sumRow.Cells[0].Format.Font = new Font(sumRow.Cells[0].Format.Font, FontStyle.Bold);
                sumRow.Cells[0].ColSpan = 2;
                sumRow.Cells[0].Format.HorizontalAlignment = HAlign.Left;

                // Averages the department averages without weighting: departments averaging 30 and
                // 40 give 35, whatever their sizes.
                cumulativeSum[c_weekWtCol] = cumulativeSum[c_weekWtCol] / lookup.Count;
                SetCellValues(sumRow, cumulativeSum);
            }

            document.Elements.Add(mainTable);
            document.SetDefaultFooter();

            return document;
        }

        /// <summary>
        /// A deferred iterator; both sum lists are built only when enumeration starts, and one row
        /// is yielded per contract in the order given.
        /// </summary>
        public IEnumerable<TimeAccountRow> GetTimeAccountRows(ts_DataDepartment department,
            IList<ts_DataContract> contracts, PeriodMonth period, IList<ts_DataTimeAccount> accounts)
        {
            // Sums up to the month before the report month; they supply the forward and before
            // values.
            var suForward = new Formulas.ShiftEntryFormulas.DienstplanSummenListe(department, contracts,
                accounts, period.Start.AddMonths(-1), true, null);

            // Sums for the report month itself; they supply the current values.
            var suCurrent = new Formulas.ShiftEntryFormulas.DienstplanSummenListe(department, contracts,
                accounts, period, false);

            foreach (ts_DataContract contract in contracts)
            {
                yield return GetData(contract, accounts, suForward, suCurrent);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds element by element over the source length, so target must be at least as long as
        /// source.
        /// </summary>
        void AddSum(double[] source, ref double[] target)
        {
            for (int i = 0; i < source.Length; i++)
            {
                target[i] += source[i];
            }
        }

        /// <summary>
        /// Fills the account columns in the same order GetTable writes their headers: credit
        /// accounts take five slots and other accounts three, plus an hours slot for day-unit
        /// accounts when addInHour is set.
        /// </summary>
        double[] GetDataColArray(TimeAccountRow data, int cols, bool addInHour)
        {
            var values = new double[cols];
            values[c_weekWtCol] = data.Weekly;
            // Skips the personnel number, name and weekly columns.
            int col = 3;

            foreach (TimeAccountEntry item in data.TimeAccountEntries)
            {
                if (item.TimeAccount.IsCredit)
                {
                    values[col] = item.Annual;
                    col++;
                    values[col] = item.Forward;
                    col++;
                    values[col] = item.Before;
                    col++;
                    values[col] = item.Current;
                    col++;
                    values[col] = item.Sum;
                }
                else
                {
                    values[col] = item.Before;
                    col++;
                    values[col] = item.Current;
                    col++;
                    values[col] = item.Sum;
                }

                // Moves past the last value slot of this account, onto the hours slot or the next
                // account.
                col++;

                if (addInHour && item.TimeAccount.Unit == ts_DataTimeAccount.zkEinheit.Tag)
                {
                    //Info: zusätzliche Anzeige in Stunden
                    double freeday = data.Contract.GetFreeDaysPerWeek(Date.FromDateTime(m_parameter.Period.Period.Start));

                    // Converts days to hours with the weekly hours spread over the working days: a
                    // sum of 5 days, 40 weekly hours and 2 free days gives 5 * 40 / 5 = 40; with
                    // no free days the slot stays 0.
                    if (freeday > 0)
                    {
                        values[col] = item.Sum * data.Weekly / (7 - freeday);
                    }

                    col++;
                }
            }

            return values;
        }

        /// <summary>
        /// Builds one row for a contract, with entries indexed in the same order as accounts, which
        /// matches the order in the TimeAccountRow constructor.
        /// </summary>
        TimeAccountRow GetData(ts_DataContract contract, IList<ts_DataTimeAccount> accounts,
            Formulas.ShiftEntryFormulas.DienstplanSummenListe suForward,
            Formulas.ShiftEntryFormulas.DienstplanSummenListe suCurrent)
        {
            int weeklyMinutes;

            // If a working-time period overlaps the report period, the weekly time is averaged
            // over whole weeks; otherwise the contract type's regular minutes are used.
            if (contract.ContractWorkingTimePeriods.Any(
                    n => n.Period.OverlapsWith(m_parameter.Period.Period, PeriodComparisonType.Inclusive)))
            {
                // Trims the period to the Monday from GetNextWeekday at its start and the Sunday
                // from GetLastWeekday at its end, so only whole weeks are counted.
                var betrPeriod = new Zeitraum(
                    m_parameter.Period.Period.Start.GetNextWeekday(DayOfWeek.Monday),
                    m_parameter.Period.Period.End.GetLastWeekday(DayOfWeek.Sunday));
                // The quotient is stored as whole minutes per week before being converted to
                // hours.
                weeklyMinutes = contract.GetWorkingMinutesForPeriod(betrPeriod, false) /
                                betrPeriod.GetTotalWeeks();
            }
            else
            {
                weeklyMinutes = contract.ContractType.RegularWorkingTimeMinutes;
            }

            var taRow = new TimeAccountRow(accounts)
            {
                Contract = contract,
                Period = m_parameter.Period.Period,
                Weekly = weeklyMinutes.MinutesToHour()
            };

            int i = 0;

            foreach (ts_DataTimeAccount item in accounts)
            {
                SumItem sumItemForward = suForward.GetSum(contract, item);
                SumItem sumItemCurrent = suCurrent.GetSum(contract, item);

                // For accounts whose Formula value is 3050, the report month's Annual figure is
                // added to the current value; for all other accounts nothing is added.
                double correction = (int)item.Formula == 3050 ? sumItemCurrent.TimeAccountSum.Annual : 0;

                // Credit accounts fill all four parts of the entry; other accounts fill only
                // Before and Current, so their Sum is the total of those two.
                if (item.IsCredit)
                {
                    taRow.TimeAccountEntries[i].Forward = sumItemForward.TimeAccountSum.Annual;
                    taRow.TimeAccountEntries[i].Annual = sumItemForward.TimeAccountSum.Correction +
                                                         sumItemForward.TimeAccountSum.Forward;
                    taRow.TimeAccountEntries[i].Before = sumItemForward.ValueFromDispo;
                    taRow.TimeAccountEntries[i].Current = sumItemCurrent.TimeAccountSum.Correction +
                                                          sumItemCurrent.ValueFromDispo + correction;
                }
                else
                {
                    double before = 0;
                    ts_DataYearClosePeriod closeperiod = suForward.ClosePeriod(item);

                    // If the account's close period begins in the report month, before is the
                    // prior sums' forward plus annual; otherwise it is the prior total.
                    if (closeperiod != null && closeperiod.VonYearMonth == m_parameter.Period.PeriodMonth.Start)
                    {
                        before = sumItemForward.TimeAccountSum.Forward + sumItemForward.TimeAccountSum.Annual;
                    }
                    else
                    {
                        before = sumItemForward.Sum;
                    }

                    taRow.TimeAccountEntries[i].Before = before;
                    // The report month's forward part is taken out and its annual part added, so
                    // it is not counted twice alongside Before.
                    double current = sumItemCurrent.Sum - sumItemCurrent.TimeAccountSum.Forward +
                                     sumItemCurrent.TimeAccountSum.Annual;
                    taRow.TimeAccountEntries[i].Current = current;
                }

                i++;
            }

            return taRow;
        }

        /// <summary>
        /// Personnel number and name go into the first two cells, and the numbers are written from
        /// the weekly column on.
        /// </summary>
        void AddRow(TableElement table, ts_DataContract contract, double[] sum)
        {
            RowElement dataRow = table.AddNewRow();
            dataRow.Cells[0].Text = contract.Person.PersonnelNo;
            dataRow.Cells[1].Text = contract.Person.ToString("I");
            dataRow.Cells[0].Format.HorizontalAlignment = HAlign.Left;
            dataRow.Cells[1].Format.HorizontalAlignment = HAlign.Left;
            SetCellValues(dataRow, sum);
        }

        /// <summary>
        /// Starts at index 2 so the label cells stay as they are; each value is shown with two
        /// decimals.
        /// </summary>
        void SetCellValues(RowElement row, double[] sum)
        {
            for (int i = 2; i < sum.Length; i++)
            {
                row.Cells[i].Text = sum[i].ToString("N2");
            }
        }

        /// <summary>
        /// The fixed layout used when no template is given: landscape A4 with equal margins.
        /// </summary>
        static TsDocument GetNewDocument()
        {
            return new TsDocument
            {
                PaperKind = PaperKind.A4,
                Landscape = true,
                PageMargins = new TsPageMargins { Top = 12.5, Bottom = 12.5, Left = 12.5, Right = 12.5 }
            };
        }

        /// <summary>
        /// Shared by table width, header spans and value layout: 5 columns for credit accounts, 3
        /// for others, and 1 more for day-unit accounts when the hours column is enabled.
        /// </summary>
        static int GetColumnCount(ts_DataTimeAccount account, bool addHourColumnForDayUnit)
        {
            int cols = account.IsCredit ? 5 : 3;

            if (addHourColumnForDayUnit && account.Unit == ts_DataTimeAccount.zkEinheit.Tag)
            {
                cols++;
            }

            return cols;
        }

        static TableElement GetTable(PeriodMonth period, TsDocument document,
            TimeAccountReportSettingsModel settings)
        {
            // Width is the three fixed columns plus each account's count; for example a credit
            // day-unit account with hours enabled plus a plain account gives 3 + 6 + 3 = 12
            // columns.
            var table = new TableElement(document, 3 + settings.Accounts.Sum(n => GetColumnCount(n, settings.AddHourColumnForDayUnit)))
            {
                Format = { Font = DefaultReportFonts.DefaultTableFont }
            };
            TsDocumentTools.SetDefaultBorder(table);
            table.Format.HorizontalAlignment = HAlign.Center;

            table.DefaultColWidth = 15;
            table.Cols[0].ColWidth = 18;
            table.Cols[1].ColWidth = 23;

            // Row 0 carries the account names and row 1 the sub-headings under them.
            table.AddNewRow();
            table.AddNewRow();

            table.Rows[0].Format.HorizontalAlignment = HAlign.Left;
            table.Rows[1].Format.HorizontalAlignment = HAlign.Left;
            table.Rows[0].Format.BackColor = Color.LightGray;
            table.Rows[1].Format.BackColor = Color.LightGray;

            // When only department sums are shown, the personnel number and name headings are left
            // empty.
            if (!settings.OnlyDepartmentSum)
            {
                table.Rows[0].Cells[c_peronNoCol].Text = Resources.TimeAccountReport_TableColumnHeater_PersonelNo;
                table.Rows[0].Cells[c_nameCol].Text = Resources.TimeAccountReport_TableColumnHeater_Name;
            }

            table.Rows[0].Cells[c_weekWtCol].Text = Resources.TimeAccountReport_TableColumnHeater_WeekWorkingTime;
            int col = 3;

            foreach (ts_DataTimeAccount item in settings.Accounts)
            {
                table.Rows[0].Cells[col].Text = item.Name;
                // The account name spans all of its sub-columns so the row 1 headings line up
                // beneath it.
                table.Rows[0].Cells[col].ColSpan = GetColumnCount(item, settings.AddHourColumnForDayUnit);

                if (item.IsCredit)
                {
                    table.Rows[1].Cells[col].Text = Resources.TimeAccountReport_TableColumnHeater_Entitlement;
                    col++;
                    table.Rows[1].Cells[col].Text = Resources.TimeAccountReport_TableColumnHeater_Forward;
                    col++;
                }

                // Names the month before the report month with that month's year, so a January
                // report shows the previous December and the previous year.
                table.Rows[1].Cells[col].Text =
                    Resources.TimeAccountReport_TableColumnHeater_ForwardUntil + " " +
                    period.Start.AddMonths(-1).GetMonthName(true) + ". " + period.Start.AddMonths(-1).Year;
                col++;
                table.Rows[1].Cells[col].Text = period.ToString("shortdot");
                col++;
                table.Rows[1].Cells[col].Text = item.IsCredit
                    ? Resources.TimeAccountReport_TableColumnHeater_Rest
                    : Resources.TimeAccountReport_TableColumnHeater_Sum;
                col++;

                // Must use the same condition as GetColumnCount and GetDataColArray, or the
                // headings and values shift out of line.
                if (settings.AddHourColumnForDayUnit && item.Unit == ts_DataTimeAccount.zkEinheit.Tag)
                {
                    table.Rows[1].Cells[col].Text =
                        (item.IsCredit
                            ? Resources.TimeAccountReport_TableColumnHeater_Rest
                            : Resources.TimeAccountReport_TableColumnHeater_Sum) + " in Stunden";
                    col++;
                }
            }

            return table;
        }

        /// <summary>
        /// Pairs each contract with the department of its contract department for the period and
        /// drops contracts for which GetContractDepartment returns null.
        /// </summary>
        internal static IEnumerable<Tuple<ts_DataContract, ts_DataDepartment>> qs(IList<ts_DataContract> contracts,
            Zeitraum period)
        {
            foreach (ts_DataContract contract in contracts)
            {
                ts_DataContractDepartment area = contract.GetContractDepartment(period);

                if (area != null)
                {
                    yield return Tuple.Create(contract, area.WorkArea.Department);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// One report line for a contract: its weekly hours, the report period and one entry per time
    /// account.
    /// </summary>
    public class TimeAccountRow
    {
        internal TimeAccountRow(IList<ts_DataTimeAccount> accounts)
        {
            // Creates one entry per account in list order, so entry indexes match the account list
            // used by GetData.
            TimeAccountEntries = new TimeAccountEntry[accounts.Count];
            int i = 0;

            foreach (ts_DataTimeAccount account in accounts)
            {
                TimeAccountEntries[i] = new TimeAccountEntry { TimeAccount = account };
                i++;
            }
        }

        public double Weekly { get; set; }

        public ts_DataContract Contract { get; set; }

        public Zeitraum Period { get; set; }

        public TimeAccountEntry[] TimeAccountEntries { get; private set; }

        /// <summary>
        /// Converts the entry's day sum to hours the same way as GetDataColArray, returning 0 when
        /// the contract has no free days.
        /// </summary>
        public double SumInHour(int col)
        {
            double freeday = Contract.GetFreeDaysPerWeek(Date.FromDateTime(Period.Start));
            return freeday == 0 ? 0 : TimeAccountEntries[col].Sum * Weekly / (7 - freeday);
        }
    }

    /// <summary>
    /// The parts of one account's balance; which parts are filled depends on whether the account is
    /// a credit account.
    /// </summary>
    public class TimeAccountEntry
    {
        public ts_DataTimeAccount TimeAccount { get; set; }

        public double Annual { get; set; }

        public double Forward { get; set; }

        public double Before { get; set; }

        public double Current { get; set; }

        /// <summary>
        /// Parts that were not set stay 0, so for non-credit accounts this is Before plus Current.
        /// </summary>
        public double Sum => Annual + Forward + Before + Current;
    }
}
