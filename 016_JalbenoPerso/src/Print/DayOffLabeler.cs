/*
 * Precomputes, per date, a running day-off balance for a roster and turns it into a label for each
 * day-off entry. The RapportMatrix constructor walks the visible period from its first Monday
 * found in the matrix. In credit mode, the balance adds each entry's DayOffCredit. In weekly mode,
 * it adds the contract's free days per week on Sundays. In both modes, day-off counts are
 * subtracted. GetLabel looks up the entry's date and formats the stored balance according to the
 * working cycle's mode.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.Rapport;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// Erzeugt die Bezeichnungen für die Freien Tage anhand des Dienstplans
    /// </summary>
    public partial class DayOffLabeler
    {
        /// <summary>
        /// Maps a date to the balance stored for that day off. It stays null when Initialize exits
        /// early, and then GetLabel always returns an empty string.
        /// </summary>
        private Dictionary<DateTime, double> m_offsetData;
        private readonly Zeitraum m_period;

        public DayOffLabeler(IDutyRosterRow dutyRosterLine, double offset, Zeitraum period)
        {
            m_period = period;
            Initialize(dutyRosterLine, offset);
        }

        public DayOffLabeler(RapportMatrix rapportMatrix)
        {
            Initialize(rapportMatrix);
        }

        private void Initialize(RapportMatrix matrix)
        {
            var startdate = matrix.VisiblePeriod.Start.GetLastWeekday(DayOfWeek.Monday);
            var zeitmodell = matrix.Contract.GetContractPersoWorkingCycle(startdate);
            var isuseCreditsfromdienstplan = zeitmodell != null && zeitmodell.IsUsingDayOffCreditsFromDutyRosterEntries;

            // With no weekly free days and no credit mode, there is nothing to count, so no labels
            // are produced.
            if (matrix.Contract.ContractType.PersoParameter.FreeDaysPerWeek == 0 && !isuseCreditsfromdienstplan)
            {
                return;
            }
            m_offsetData = new Dictionary<DateTime, double>();

            //Vortrag
            var offset = matrix.GetDayOffForward;
            //den ersten vollen Montag im Matrixperiod suchen
            var startindex = -1;
            // A negative index from GetIndexByDate means the date is not in the matrix, so the
            // search moves on to the next Monday. If none is found, startindex stays -1, and the
            // loop below skips negative indexes.
            while (startindex < 0 && startdate <= matrix.VisiblePeriod.End)
            {
                startindex = matrix.GetIndexByDate(startdate, true);
                startdate = startdate.AddDays(1).GetNextWeekday(DayOfWeek.Monday);
            }

            var endindex = matrix.GetIndexByDate(matrix.VisiblePeriod.End, true);
            for (var i = startindex; i <= endindex; i++)
            {
                if (i >= 0)
                {
                    var entry = matrix[i, false];
                    var date = entry.Key;
                    var ds = entry.Value;
                    if (isuseCreditsfromdienstplan)
                    {
                        if (ds != null)
                        {
                            // The stored value is the balance after deducting this day. For
                            // example, a forward of 0, a credit of 1, and a later day off counting
                            // 1 store 0.
                            offset += ds.DayOffCredit;
                        }
                        if (IsDayOff(ds))
                        {
                            offset -= ds.DayOffCount;
                            m_offsetData.Add(date, offset);
                        }
                    }
                    else
                    {
                        if (IsDayOff(ds))
                        {
                            // This stores the balance before the deduction, plus one, minus the
                            // count. For example, with offset 2 and count 1, 2 is stored and the
                            // offset becomes 1.
                            m_offsetData.Add(date, offset + 1 - ds.DayOffCount);
                            offset -= ds.DayOffCount;
                        }
                        if (date.DayOfWeek == DayOfWeek.Sunday && i + startindex >= 6)
                        {
                            //Wochenweises Berechnen der freien Tage am Wochenende
                            offset += matrix.Contract.GetFreeDaysPerWeek(Date.FromDateTime(date));
                        }
                    }
                }
            }
        }

        private static bool IsDayOff(IDataDienstplanEintrag dutyRosterEntry)
        {
            return dutyRosterEntry != null && (dutyRosterEntry.IsFree);
        }

        public string GetLabel(IDataDienstplanEintrag dutyrosterentry)
        {
            // The lookup uses the date part only, matching the keys stored from the matrix.
            var datetime = dutyrosterentry.Date.Date;
            var zeitmodell = dutyrosterentry.Contract.GetContractPersoWorkingCycle(datetime);
            var isuseCreditsfromdienstplan = zeitmodell != null && zeitmodell.IsUsingDayOffCreditsFromDutyRosterEntries;

            if (m_offsetData == null)
            {
                return string.Empty;
            }

            if (!m_offsetData.TryGetValue(datetime, out var offset))
            {
                return string.Empty;
            }
            if (!isuseCreditsfromdienstplan)
            {
                // The negated balance and the contract's weekly free days are passed to
                // NumOfFreeDay.
                return NumOfFreeDay.GetFreeDayNum(datetime, offset * -1, dutyrosterentry.Contract.GetFreeDaysPerWeek(dutyrosterentry.Date2));
            }

            // In credit mode, a zero balance gets no label. A negative balance is shown by its
            // magnitude with the next-week text, and a positive balance with the previous-week
            // text; for example, -1 is formatted as 1.
            if (offset == 0)
            {
                return string.Empty;
            }
            if (offset < 0)
            {
                return string.Format(Resources.DayOffLabeler_NextWeekPrefix, offset * -1);
            }
            return string.Format(Resources.DayOffLabeler_PreviousWeekPrefix, offset);
        }
    }
}
