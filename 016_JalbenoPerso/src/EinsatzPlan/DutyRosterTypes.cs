/*
 * Checks whether each contract of a department has a duty roster entry of the source roster type
 * for every day of a week. Check first looks at the department's duty roster periods: it stops
 * with a message if the latest one overlapping the week is closed. Otherwise it trims the week to
 * the days after the latest closed period, then compares each contract's entry count with its days
 * in that range. The constructor only rejects equal source and target types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Klasse zum kopieren das DienstplaneTitel
    /// </summary>
    public class DutyRosterTypes
    {
        private readonly ts_DataRosterType m_source;
        private readonly ts_DataRosterType m_target;
        private readonly TsDBA m_dba;

        /// <summary>
        ///  Konstruktor.
        /// </summary>
        public DutyRosterTypes(TsDBA dba, DateTime bis, ts_DataRosterType source, ts_DataRosterType target)
        {
            // Equal source and target types are refused before any field is set.
            if (source == target)
            {
                throw new Exception("Kopieren in sich selbst nicht möglich.");
            }

            m_source = source;
            m_target = target;
            m_dba = dba;
        }

        /// <summary>
        /// Prüft ob alle Kontrakte in der Woche die Mindestanzahl an Diensttiteln haben.
        /// </summary>
        public string Check(ts_DataDepartment department, Zeitraum week)
        {
            var m_releasedPeriods = LoadDutyRosterPeriods(department, week, false);

            var lastClosedDutyRosterPeriod = m_releasedPeriods.OrderByDescending(p => p.Period).FirstOrDefault();

            // If the latest period touching the week is closed, no contract is checked.
            if (lastClosedDutyRosterPeriod != null && lastClosedDutyRosterPeriod.Status.IsClosedStatus)
            {
                return Resources.DienstplanEintragArt_CheckColsed;
            }

            // Without a period filter, this is the latest closed period of the department as a
            // whole, not just of the week.
            var weekClosedDutyRosterPeriod = LoadDutyRosterPeriods(department, closedOnly: true).OrderByDescending(p => p.Period).FirstOrDefault();

            var period = GetPeriod(weekClosedDutyRosterPeriod, lastClosedDutyRosterPeriod, week);

            // Entries are grouped by contract so each contract can look up its own entries.
            var rosterList = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(period) { Department = department, DutyRosterType = m_source }).ToLookup(n => n.ContractId);

            // Contracts with no regular working time are skipped.
            var allContracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter() { Period = period, Department = department }).Where(n => n.ContractType.RegularWorkingTimeMinutes > 0);

            var fehlerText = string.Empty;

            foreach (var contract in allContracts)
            {
                // Because && binds tighter than ||, an entry with working time types counts even
                // when its date lies outside the contract period.
                var rosterCount = rosterList[contract.ContractId].Count(n => contract.Period.ContainsDate(n.Date) && n.HasArbeitszeit() || n.HasArbeitszeitTypen());
                // An overlap spanning 3 days needs 4 entries, one per calendar day.
                var requiredRosterCount = (int)contract.Period.GetOverlapsTimeSpan(period).TotalDays + 1;

                // Too many entries also count as a mismatch, which gives a negative missing count.
                if ((rosterCount != requiredRosterCount))
                {
                    fehlerText = fehlerText.Add(string.Format(Resources.DienstplanEintragArt_Check_MissingEntrys, contract.PersonName, requiredRosterCount - rosterCount), ", ");
                }
            }

            // An empty result means every contract passed.
            if (fehlerText != string.Empty)
            {
                fehlerText = $"{department.Name.AddWithBrackets(period.ToString())}:\n{fehlerText}";
            }

            return fehlerText;
        }

        private static IList<ts_DataDutyRosterPeriod> LoadDutyRosterPeriods(ts_DataDepartment department, Zeitraum? period = null, bool closedOnly = true)
        {
            var result = new ts_DataDutyRosterPeriod_C(ts_evt.aktConnection, new[] { department }, period, false).AsEnumerable();

            if (closedOnly)
            {
                result = result.Where(p => p.Status.IsClosedStatus);
            }


            return result.ToList();
        }

        /// <summary>
        /// If the given period ends inside the week, the check starts the day after it. For a week
        /// from the 1st to the 7th and a period ending on the 3rd, the range is the 4th to the 7th.
        /// </summary>
        private Zeitraum GetPeriod(ts_DataDutyRosterPeriod lastClosedDutyRosterPeriod, ts_DataDutyRosterPeriod weekClosedDutyRosterPeriod, Zeitraum week)
        {
            if (lastClosedDutyRosterPeriod == null)
                return week;

            if (lastClosedDutyRosterPeriod.End >= week.Start && lastClosedDutyRosterPeriod.End < week.End)
            {
                return new Zeitraum(lastClosedDutyRosterPeriod.End.AddDays(1), week.End);
            }

            return week;
        }
    }
}
