/*
 * Builds a plan-versus-actual report: the duty days for the selected contracts and period are
 * loaded once into lookups, then contracts are grouped by their department in that period and each
 * department is written either by contract or by date. WriteRow fills one table row for a contract
 * and day from those lookups and returns the difference in minutes, and CreateDocument adds up the
 * subtotals returned by the department writers into a grand total. CreateDocument must run first,
 * since it sets the period, compare status and lookups that WriteRow reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Print
{
    public partial class PlanActualReportBuilder
    {
        public static string Caption { get => Properties.Resources.PlanActualReport_Name; }
        /// <summary>
        /// Keyed by contract, date and roster type id; ToDictionary throws if two loaded duty days
        /// share the same triple.
        /// </summary>
        private Dictionary<Tuple<int, DateTime, int>, DutyDay> m_dataDict;
        /// <summary>
        /// All duty days of one contract on one date, whatever their roster type; WriteRow picks
        /// both its compared entry and its type-0 entry from this list.
        /// </summary>
        private Dictionary<Tuple<int, DateTime>, List<DutyDay>> m_newDataDict;
        private Zeitraum m_period;
        /// <summary>
        /// Null means no specific type is compared, and WriteRow then falls back to the
        /// highest-ranked entry with a non-default category.
        /// </summary>
        private ts_DataRosterType m_compareStatus;
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter, ts_DataRosterType compareStatus, bool groupByContract)
        {
            var doc = new TsDocument();
            m_period = parameter.Period.Period;
            m_compareStatus = compareStatus;
            TsDocumentTools.AddHeader(doc, Caption + " " + parameter.DescriptionOfSelection, m_period.ToString());

            DienstplanFilter eventDienstplanFilter = new DienstplanFilter(m_period)
                                                         {
                                                             Contracts = parameter.Contracts,
                                                         };
            // With a compare type, only that type and the Arbeitsplan type are loaded; without
            // one, the filter keeps its default roster types.
            if (compareStatus != null)
            {
                eventDienstplanFilter.DienstplanEintragArten= new List<ts_DataRosterType> { compareStatus, ts_DataRosterType_C.GetArbeitsplan() };
            }


            List<DutyDay> dutyDays = new ts_DataDutyRoster_C(ts_evt.aktConnection, eventDienstplanFilter, (ts_DataUser)null).GetDutyDays().ToList();
            m_dataDict = dutyDays.ToDictionary(n => Tuple.Create(n.ContractId, n.Date, n.DutyRosterTypeId));
            m_newDataDict = dutyDays.GroupBy(n => Tuple.Create(n.ContractId, n.Date)).ToDictionary(n => n.Key, m => m.ToList());

            int total = 0;
            // Contracts whose department cannot be resolved for the period fall under a null key
            // and are dropped, so their differences never reach the total.
            foreach (var department in parameter.Contracts.GroupBy(n => n.GetContractDepartment(m_period)?.WorkArea.Department).Where(n => n.Key != null))
            {
                doc.Elements.Add(new TextElement(doc, department.Key.Name) { Format = new TsFormat() { Font = DefaultReportFonts.DefaultBoldFont } });
                int subTotal = 0;
                if (groupByContract)
                {
                    subTotal = WriteDepartmentByContract(doc, department, subTotal);
                }
                else
                {
                    subTotal = WriteDepartmentByDate(doc, department, subTotal);
                }
                // Subtotals and the total are in minutes, because WriteRow returns differences of
                // TotalWorkingMinutes.
                total += subTotal;

                doc.Elements.Add(new TextElement(doc, Properties.Resources.PlanActualReport_SumDiff + department.Key.Name.AddWithSpace(subTotal.ToHourString())));
                // A page break follows every department, the last one included.
                doc.Elements.Add(new PageBreakElement(doc, false, null));
            }

            doc.Elements.Add(new TextElement(doc, Properties.Resources.PlanActualReport_TotalSumDiff + total.ToHourString()));
            doc.SetDefaultFooter();
            return doc;
        }

        private int WriteRow(ts_DataContract contract, TableElement table, int row, DateTime date)
        {
            int soll = 0;
            int ist = 0;
            // With no entries for this contract and day, the row's cells are left untouched and
            // the row adds 0.
            if (m_newDataDict.TryGetValue(Tuple.Create(contract.ContractId, date), out List<DutyDay> diffDays))
            {
                DutyDay day;
                // Schauen ob es einen passenden DB Eintrag für den gesuchten Dienstplaneintragsart gibt
                if (m_compareStatus != null)
                {
                    // Takes the first entry whose roster type equals the compare type; when none
                    // matches, columns 2 and soll stay empty and zero.
                    day = diffDays.FirstOrDefault(n => n.DutyRosterTypes == m_compareStatus);
                }
                else
                {
                    // Ansonsten suchen, ob es einen Arbeitsplan Eintrag gibt, falls mehere vorhanden sind den hochwertigsten auswählen. (Rank)
                    day = diffDays.OrderByDescending(o => o.DutyRosterTypes.DutyRosterEntryTypeRank)
                        .FirstOrDefault(n => n.DutyRosterTypes.DutyRosterTypeCategory != default(RosterTypeCategory));
                }

                if (day != null)
                {
                    table.Rows[row].Cells[2].Text = day.GetWorkShifts().JoinToString(Environment.NewLine, n => n.DisplayString);
                    soll = day.TotalWorkingMinutes;
                }

                // The entry with roster type id 0 supplies column 3 and the ist minutes.
                DutyDay norm = diffDays.FirstOrDefault(n => n.DutyRosterTypeId == 0);
                if (norm != null)
                {
                    table.Rows[row].Cells[3].Text = norm.GetWorkShifts().JoinToString(Environment.NewLine, n => n.DisplayString);
                    ist = norm.TotalWorkingMinutes;
                }
                // Differing shift text marks both columns red, even when the minute totals happen
                // to match.
                if (table.Rows[row].Cells[2].Text != table.Rows[row].Cells[3].Text)
                {
                    table.Rows[row].Cells[2].Format.ForeColor = System.Drawing.Color.Red;
                    table.Rows[row].Cells[3].Format.ForeColor = System.Drawing.Color.Red;
                }
                // For example, soll 480 and ist 510 give 30, which is shown in column 4 in red and
                // returned to the caller.
                table.Rows[row].Cells[4].Text = (ist - soll).ToHourString();
                if (ist - soll != 0)
                {
                    table.Rows[row].Cells[4].Format.ForeColor = System.Drawing.Color.Red;
                }

                return ist - soll;
            }
            return 0;
        }
    }
}
