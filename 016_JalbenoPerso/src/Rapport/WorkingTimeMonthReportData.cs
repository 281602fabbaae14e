/*
 * Builds a MonatsSummen that holds one ValueAndCorrection for each contract and report column. The
 * work plan's duty days for all contracts are loaded once. When a time account is set, that
 * account's booked month values are loaded as well, and both sets are grouped by contract id. A
 * month column with a time account takes its value from the booked rows. Every other column sums
 * GetDayValue over the days whose date falls in the column's period. GetDayValue returns either
 * the account's shift hours or shift count, or one SumType sum in hours.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// The sums of one row kind of the working time report for the contracts, per column (month or week): of a
    /// sum type from the work plan's days, or of a time account (a month from its booked month values and their
    /// corrections, a week from the days' shifts on the account). Hours; day accounts in days.
    /// </summary>
    public class WorkingTimeMonthReportData
    {
        /// <summary>The sums of the work plan's days: the minutes worked, the regular minutes, and worked less regular.</summary>
        public enum SumType
        {
            WorkingTime = 0,
            RegularWorkingTime = 1,
            Difference = 2,
        }

        /// <summary>
        /// The report columns, in the order the result is filled.
        /// </summary>
        private readonly IList<IWorkingTimeMonthSumPeriod> m_periods;
        private readonly Zeitraum m_period;
        private readonly IList<ts_DataContract> m_contracts;
        /// <summary>
        /// Read only when m_timeAccount is null, because GetDayValue returns early for an account.
        /// </summary>
        private readonly SumType? m_sumType;
        private readonly ts_DataTimeAccount m_timeAccount;
        /// <summary>
        /// Passed to each column's GetPeriod to choose its date range.
        /// </summary>
        private readonly bool m_isMonthWeekPeriod;

        public WorkingTimeMonthReportData(IList<IWorkingTimeMonthSumPeriod> periods, Zeitraum period, IList<ts_DataContract> contracts, SumType? sumType, ts_DataTimeAccount timeAccount, bool isMonthWeekPeriod)
        {
            m_periods = periods;
            m_period = period;
            m_contracts = contracts;
            m_sumType = sumType;
            m_timeAccount = timeAccount;
            m_isMonthWeekPeriod = isMonthWeekPeriod;
        }

        public MonatsSummen Getdata()
        {
            var result = new MonatsSummen(m_periods);
            // With no contracts, the columns come back without values and neither database query
            // runs.
            if (m_contracts.Count == 0)
            {
                return result;
            }

            // A lookup returns an empty sequence for a missing key, so a contract without days
            // sums to 0.
            var days = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(m_period) { Contracts = m_contracts, DutyRosterType = ts_DataRosterType_C.GetArbeitsplan() }, null)
                .GetDutyDays().ToLookup(n => n.ContractId);
            // Null without a time account, and only read in the branch that checks m_timeAccount
            // first.
            var monthValues = m_timeAccount == null ? null
                : new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, new PeriodMonth(m_period), m_contracts, new[] { m_timeAccount }).ToLookup(n => n.ContractId);

            foreach (var contract in m_contracts)
            {
                foreach (var column in m_periods)
                {
                    var period = column.GetPeriod(m_isMonthWeekPeriod);
                    var value = new ValueAndCorrection();
                    // A week column with a time account takes the else branch and sums the
                    // account's shifts per day.
                    if (m_timeAccount != null && column is YearMonthWorkingTimeMonthSumPeriod month)
                    {
                        foreach (var booked in monthValues[contract.ContractId].Where(n => n.YearMonth == month.YearMonth))
                        {
                            // Example: booked 5, correction -1 and forward 10 give Values 5 and
                            // Correction -1.
                            if (booked.ZmType == ts_DataTimeAccountMonthValue.eZmType.Correction)
                            {
                                value.Correction += booked.DataValue;
                            }
                            else if (booked.ZmType != ts_DataTimeAccountMonthValue.eZmType.Forward && booked.ZmType != ts_DataTimeAccountMonthValue.eZmType.Entitlement)
                            {
                                value.Values += booked.DataValue;
                            }
                        }
                    }
                    else
                    {
                        value.Values = days[contract.ContractId].Where(n => period.ContainsDate(n.Date)).Sum(GetDayValue);
                    }

                    result.Set(contract, column, value);
                }
            }

            return result;
        }

        private double GetDayValue(DutyDay day)
        {
            if (m_timeAccount != null)
            {
                var shifts = day.WorkShifts.Where(n => n.TimeAccount?.TimeAccountId == m_timeAccount.TimeAccountId).ToList();
                // Example: minute shifts of 90 and 30 give 2.0 hours, while a day account with
                // those two shifts gives 2.
                return m_timeAccount.IsMinute ? shifts.Sum(n => n.WorkingMinutes) / 60.0 : shifts.Count;
            }

            // A null m_sumType and WorkingTime both fall to the default case.
            switch (m_sumType)
            {
                case SumType.RegularWorkingTime:
                    return day.RegularWorkingTimeMinutes / 60.0;
                case SumType.Difference:
                    // Example: 480 minutes worked with 450 regular gives 0.5.
                    return (day.TotalWorkingMinutesWithPaidOffWorkingMinutes - day.RegularWorkingTimeMinutes) / 60.0;
                default:
                    return day.TotalWorkingMinutesWithPaidOffWorkingMinutes / 60.0;
            }
        }
    }
}
