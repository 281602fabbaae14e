/*
 * Fills m_offsetData with a running day-off balance for each day of m_period on which the roster
 * row has a day off, starting from the carried-forward offset. If the contract has no weekly free
 * days and does not take credits from roster entries, it returns early and leaves m_offsetData as
 * it was.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Print
{
    public partial class DayOffLabeler
    {
        /// <summary>
        /// The day-off balance over the period of a roster row, from the forward (offset): as the report's matrix
        /// does, by the credits of the row's days or by the weekly allowance added after each Sunday.
        /// </summary>
        private void Initialize(IDutyRosterRow dutyRosterLine, double offset)
        {
            var contract = dutyRosterLine.ContractPerso.Contract;
            var startdate = m_period.Start.GetLastWeekday(DayOfWeek.Monday);
            var zeitmodell = contract.GetContractPersoWorkingCycle(startdate);
            var isuseCreditsfromdienstplan = zeitmodell != null && zeitmodell.IsUsingDayOffCreditsFromDutyRosterEntries;
            if (contract.ContractType.PersoParameter.FreeDaysPerWeek == 0 && !isuseCreditsfromdienstplan)
            {
                return;
            }

            m_offsetData = new Dictionary<DateTime, double>();
            foreach (var date in m_period.Days)
            {
                var ds = dutyRosterLine[date];
                if (isuseCreditsfromdienstplan)
                {
                    if (ds != null)
                    {
                        // In credit mode the day's credit is added before its day-off count is
                        // taken off, so the stored value is the balance after that day. For
                        // example, offset 2, credit 0 and a full day off (count 1) store 1.
                        offset += ds.DayOffCredit;
                    }

                    if (IsDayOff(ds))
                    {
                        offset -= ds.DayOffCount;
                        m_offsetData[date] = offset;
                    }
                }
                else
                {
                    if (IsDayOff(ds))
                    {
                        // In weekly mode the stored value still counts the day itself. For
                        // example, offset 2 and a full day off store 2 and leave offset at 1. The
                        // Sunday allowance is added after that Sunday's own day off, so it only
                        // counts from Monday on.
                        m_offsetData[date] = offset + 1 - ds.DayOffCount;
                        offset -= ds.DayOffCount;
                    }

                    if (date.DayOfWeek == DayOfWeek.Sunday)
                    {
                        offset += contract.GetFreeDaysPerWeek(Date.FromDateTime(date));
                    }
                }
            }
        }
    }
}
