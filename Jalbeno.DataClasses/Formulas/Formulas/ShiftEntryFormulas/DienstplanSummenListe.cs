using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using MonthValueType = Jalbeno.DataClasses.Perso.ts_DataTimeAccountMonthValue.eZmType;

namespace Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas
{
    /// <summary>
    /// The balances of time accounts per contract: the booked month values (forward, entitlement, corrections and
    /// pay-outs, transfers) plus what the work plan's roster days book on the account (<see cref="SumItem.ValueFromDispo"/>).
    /// Given a date, an account is summed over its year-close period (else the calendar year) up to the date, or to
    /// the end of its month; given a period, over the period.
    /// </summary>
    public class DienstplanSummenListe
    {
        private readonly Dictionary<(int contractId, int accountId), SumItem> m_sums = new Dictionary<(int, int), SumItem>();
        private readonly Dictionary<int, ts_DataYearClosePeriod> m_closePeriods = new Dictionary<int, ts_DataYearClosePeriod>();

        public DienstplanSummenListe(ts_DataDepartment department, IEnumerable<ts_DataContract> contracts, ts_DataTimeAccount timeAccount, DateTime date, bool untilEndOfMonth = false, ts_DataUser userContext = null)
            : this(department, contracts, timeAccount == null ? new ts_DataTimeAccount[0] : new[] { timeAccount }, date, untilEndOfMonth, userContext) { }

        public DienstplanSummenListe(ts_DataDepartment department, IEnumerable<ts_DataContract> contracts, IList<ts_DataTimeAccount> timeAccounts, DateTime date, bool untilEndOfMonth = false, ts_DataUser userContext = null)
        {
            var end = untilEndOfMonth ? new YearMonth(date).GetLastDate() : date.Date;
            var closePeriods = ClosePeriods(department);
            foreach (var account in timeAccounts.Distinct())
            {
                var yearClose = FindClosePeriod(closePeriods, account, date);
                m_closePeriods[account.TimeAccountId] = yearClose;
                var start = yearClose?.PeriodMonth.GetPeriod(account.IsMonthWeekPeriod).Start ?? new DateTime(date.Year, 1, 1);
                Calculate(contracts, account, new Zeitraum(start, end), userContext);
            }
        }

        /// <summary>The balances up to the month's first day, or with <paramref name="untilEndOfMonth"/> to its end.</summary>
        public DienstplanSummenListe(ts_DataDepartment department, IEnumerable<ts_DataContract> contracts, IList<ts_DataTimeAccount> timeAccounts, YearMonth month, bool untilEndOfMonth, ts_DataUser userContext = null)
            : this(department, contracts, timeAccounts, month.FirstDay, untilEndOfMonth, userContext) { }

        /// <summary>What the months (calendar months) book on the accounts.</summary>
        public DienstplanSummenListe(ts_DataDepartment department, IEnumerable<ts_DataContract> contracts, IList<ts_DataTimeAccount> timeAccounts, PeriodMonth months, bool untilEndOfMonth, ts_DataUser userContext = null)
            : this(department, contracts, timeAccounts, months.GetPeriod(false), untilEndOfMonth, userContext) { }

        public DienstplanSummenListe(ts_DataDepartment department, IEnumerable<ts_DataContract> contracts, IList<ts_DataTimeAccount> timeAccounts, Zeitraum period, bool untilEndOfMonth = false, ts_DataUser userContext = null)
        {
            var summed = untilEndOfMonth ? new Zeitraum(period.Start, new YearMonth(period.End).GetLastDate()) : period;
            foreach (var account in timeAccounts.Distinct())
                Calculate(contracts, account, summed, userContext);
        }

        /// <summary>The contract's balance of the account; an empty sum when it was not calculated.</summary>
        public SumItem GetSum(ts_DataContract contract, ts_DataTimeAccount timeAccount)
            => m_sums.TryGetValue((contract.ContractId, timeAccount.TimeAccountId), out var sum) ? sum : new SumItem { Caption = timeAccount.Code };

        /// <summary>The department's year-close period of the account that contains the date; null when none does.</summary>
        public static ts_DataYearClosePeriod YearClosePeriodAt(ts_DataDepartment department, ts_DataTimeAccount timeAccount, DateTime date)
            => FindClosePeriod(ClosePeriods(department), timeAccount, date);

        private static List<ts_DataYearClosePeriod> ClosePeriods(ts_DataDepartment department)
            => new ts_DataYearClosePeriod_C(ts_evt.aktConnection).Where(n => n.DepartmentId == department?.DepartmentId).ToList();

        private static ts_DataYearClosePeriod FindClosePeriod(IEnumerable<ts_DataYearClosePeriod> closePeriods, ts_DataTimeAccount account, DateTime date)
            => closePeriods.FirstOrDefault(n => n.YearCloseTypeId == account.YearCloseTypeId && n.PeriodMonth.GetPeriod(account.IsMonthWeekPeriod).ContainsDate(date));

        /// <summary>The year-close period the account was summed over from; null when summed over a given period or the calendar year.</summary>
        public ts_DataYearClosePeriod ClosePeriod(ts_DataTimeAccount timeAccount)
            => m_closePeriods.TryGetValue(timeAccount.TimeAccountId, out var period) ? period : null;

        private void Calculate(IEnumerable<ts_DataContract> contractList, ts_DataTimeAccount account, Zeitraum period, ts_DataUser userContext)
        {
            var contracts = contractList.Distinct().ToList();
            if (contracts.Count == 0)
                return;
            var months = new PeriodMonth(new YearMonth(period.Start, account.IsMonthWeekPeriod), new YearMonth(period.End, account.IsMonthWeekPeriod));
            var monthValues = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, months, contracts, new[] { account }).ToLookup(n => n.ContractId);
            var days = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(period) { Contracts = contracts, DutyRosterType = ts_DataRosterType_C.GetArbeitsplan() }, userContext)
                .GetDutyDays().ToLookup(n => n.ContractId);
            foreach (var contract in contracts)
            {
                var sum = new SumItem { Caption = account.Code, Period = period };
                foreach (var value in monthValues[contract.ContractId])
                {
                    switch (value.ZmType)
                    {
                        case MonthValueType.Forward: sum.TimeAccountSum.Forward += value.DataValue; break;
                        case MonthValueType.Entitlement: sum.TimeAccountSum.Annual += value.DataValue; break;
                        case MonthValueType.Correction:
                        case MonthValueType.PayOutCorrection: sum.TimeAccountSum.Correction += value.DataValue; break;
                        case MonthValueType.PayOut: sum.TimeAccountSum.Correction -= value.DataValue; break;
                        case MonthValueType.TransferFrom: sum.TimeAccountSum.ValueFromOtherAccount += value.DataValue; break;
                        case MonthValueType.Transfer: sum.TimeAccountSum.ValueFromOtherAccount -= value.DataValue; break;
                    }
                }
                sum.ValueFromDispo = days[contract.ContractId].Sum(n => GetDispoValue(n, account));
                sum.Sum = sum.TimeAccountSum.Sum + sum.ValueFromDispo;
                m_sums[(contract.ContractId, account.TimeAccountId)] = sum;
            }
        }

        /// <summary>
        /// What a roster day books on the account: on a working-time account the minutes worked beyond the day's
        /// regular time; on any other account its shifts of the account's types are taken from it, in days (on the holiday
        /// account the day's holiday count where set) or in their minutes.
        /// </summary>
        private static double GetDispoValue(DutyDay day, ts_DataTimeAccount account)
        {
            if (account.Formula == ts_DataTimeAccount.eFormula.Arbeitszeit)
                return day.TotalWorkingMinutesWithPaidOffWorkingMinutes - day.RegularWorkingTimeMinutes;
            var shifts = day.WorkShifts.Where(n => n.TimeAccount?.TimeAccountId == account.TimeAccountId).ToList();
            if (shifts.Count == 0)
                return 0;
            if (account.IsMinute)
                return -shifts.Sum(n => n.WorkingMinutes > 0 ? n.WorkingMinutes : day.RegularWorkingTimeMinutes);
            return -(account.Formula == ts_DataTimeAccount.eFormula.Urlaub && day.HolidayCount > 0 ? day.HolidayCount : shifts.Count);
        }
    }
}
