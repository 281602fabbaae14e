/*
 * Works out which time accounts a set of reports needs and precomputes, for one month,
 * per-contract forward values for the accounts whose formulas depend on other accounts. Report
 * columns that reference a time account are collected first; their effective and in-accounts, plus
 * the free-day account when a report shows free days, form the account set. For that set, month
 * values are loaded and summed per contract, and at a quarter's end a combined flexi-time payload
 * is built. Results are keyed by account, then contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportForwards : IRapportForwards
    {
        private readonly IDictionary<ts_DataDepartment, DienstplanSummenListe> m_forward;
        /// <summary>
        /// Same shape as the CalculatingInfoForwards result.
        /// </summary>
        private readonly IDictionary<ts_DataTimeAccount, IDictionary<ts_DataContract, object>> m_calculationInfoForwards;

        private static IList<ts_DataRapportColumn> GetRapportsColWithForward(IList<ts_DataRapport> rapports)
        {
            // Flattens columns of all reports without removing duplicates.
            return rapports.SelectMany(n => n.RapportColumns).Where(n => n.TimeAccount != null).ToList();
        }

        private static IList<ts_DataTimeAccount> GetAccounts(IList<ts_DataRapportColumn> rapportsColWithForward, IList<ts_DataRapport> rapports)
        {
            // Union merges effective accounts with in-accounts, so each account appears once.
            var timeAccounts = rapportsColWithForward.Select(n => n.EffectivTimeAccount)
                .Union(rapportsColWithForward.Where(n => n.InAccount != null).Select(n => n.InAccount)).Distinct().ToList();
            // The free-day account is appended only when some report shows free days, the account
            // exists and it is not yet in the list.
            if (rapports.Any(n => n.ShowFreeDays) && ts_DataTimeAccount_C.GetFreeDay() != null && !timeAccounts.Contains(ts_DataTimeAccount_C.GetFreeDay()))
            {
                timeAccounts.Add(ts_DataTimeAccount_C.GetFreeDay());
            }

            return timeAccounts;
        }

        /// <summary>
        /// The boxed value type depends on the account: an int from Hour2Int for worktime forwards,
        /// the raw DataValue sum for overtime counters, and a QuertalyForwards instance for
        /// quarterly flexi accounts.
        /// </summary>
        private static Dictionary<ts_DataTimeAccount, IDictionary<ts_DataContract, object>> CalculatingInfoForwards(IList<ts_DataContract> contracts, PeriodMonth periodMonth, IList<ts_DataTimeAccount> accounts)
        {
            var result = new Dictionary<ts_DataTimeAccount, IDictionary<ts_DataContract, object>>();
            // Takes the forward target account from each matching account's settings; Distinct
            // keeps result.Add from seeing the same target twice in this loop.
            foreach (var account in accounts.Where(n => n.Formula == ts_DataTimeAccount.eFt.fAzWorktimeForward5 && (n.Settings as TimeAccountSettings.WorkingTimeServicesSettings)?.WorkingForwardTimeAccount != null).Select(n => ((TimeAccountSettings.WorkingTimeServicesSettings)n.Settings).WorkingForwardTimeAccount).Distinct())
            {
                // Contracts with no month values get no entry; the others get their summed hours
                // converted by Hour2Int.
                var forwards = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, periodMonth, contracts, new[] { account }, null)
                    .GroupBy(n => n.Contract).ToDictionary(n => n.Key, n => (object)ts_Convert.Hour2Int(n.Sum(n2 => n2.DataValue)));
                result.Add(account, forwards);
            }

            foreach (var account in accounts.Where(n => n.Formula == ts_DataTimeAccount.eFt.fAzShiftOvertime1 && (n.Settings as TimeAccountSettings.DailyOvertimeSettings)?.CounterAccountForOccurrenceForOccurrence != null).Select(n => ((TimeAccountSettings.DailyOvertimeSettings)n.Settings).CounterAccountForOccurrenceForOccurrence).Distinct())
            {
                // Same as above, but the sum is stored without conversion.
                var forwards = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, periodMonth, contracts, new[] { account }, null)
                    .GroupBy(n => n.Contract).ToDictionary(n => n.Key, n => (object)n.Sum(n2 => n2.DataValue));
                result.Add(account, forwards);
            }

            // Quarterly flexi payloads are built only when the month closes a quarter.
            if (periodMonth.End.IsEndOfQuartal)
            {
                var flexZeitProWochenSollOvertimeAccount = accounts.FirstOrDefault(n => n.Formula == ts_DataTimeAccount.eFt.fAzOverFlexi);
                var flexZeitQuartalsAuszahlungAccount = accounts.FirstOrDefault(n => n.Formula == ts_DataTimeAccount.eFt.fAzOverFlexiOutpay);
                var flexZeitQuartalsNumeratorAccount = accounts.FirstOrDefault(n => n.Formula == ts_DataTimeAccount.eFt.fAzOverFlexiNumerator);
                // Needs the flexi overtime account and at least one of the payout or numerator
                // accounts.
                if (flexZeitProWochenSollOvertimeAccount != null && (flexZeitQuartalsAuszahlungAccount != null || flexZeitQuartalsNumeratorAccount != null))
                {
                    var quertalyForwards = new Dictionary<ts_DataContract, object>(contracts.Count());
                    // Starts two months before the end, so with an end in March the span begins in
                    // January.
                    var forwardsPeriodMonth = new PeriodMonth(periodMonth.End.AddMonths(-2), periodMonth.End);
                    // ToDictionary expects at most one flexi end amount row per contract.
                    var monthlyPaidOuts = ts_DataTimeAccountMonthValue_C.LoadZeitkonten(forwardsPeriodMonth, contracts, null, new[] { flexZeitProWochenSollOvertimeAccount }, ts_DataTimeAccountMonthValue.eZmType.zmFlexiEndAmount)
                        .ToDictionary(n => n.ContractId);
                    // Cannot be null here because of the check above; the payout account takes
                    // precedence for choosing the period type.
                    var periodAccount = flexZeitQuartalsAuszahlungAccount ?? flexZeitQuartalsNumeratorAccount;
                    var quartalWorkingSums = new SummenDAL(forwardsPeriodMonth.GetPeriod(periodAccount.IsMonthWeekPeriod), contracts, (ts_DataUser)null)
                        .GetDataReader(default(SummenDAL.SumArt))
                        .ToDictionary(n => n.ContractId);
                    foreach (var contract in contracts)
                    {
                        // Contracts missing from either lookup keep the object's initial values
                        // for that part.
                        var forwardValues = new QuertalyForwards();
                        if (monthlyPaidOuts.TryGetValue(contract.ContractId, out var value))
                        {
                            forwardValues.MonthlyPaidOutMinutes = ts_Convert.Hour2Int(value.Value);
                        }

                        if (quartalWorkingSums.TryGetValue(contract.ContractId, out var sum))
                        {
                            forwardValues.QuartalWorkingMinutes = (int)sum.Summe;
                        }

                        quertalyForwards.Add(contract, forwardValues);
                    }

                    // When both accounts exist they share the same dictionary instance.
                    if (flexZeitQuartalsAuszahlungAccount != null)
                    {
                        result.Add(flexZeitQuartalsAuszahlungAccount, quertalyForwards);
                    }

                    if (flexZeitQuartalsNumeratorAccount != null)
                    {
                        result.Add(flexZeitQuartalsNumeratorAccount, quertalyForwards);
                    }
                }
            }

            return result;
        }

        public double GetForward(ts_DataContractDepartment contract, ts_DataRapportColumn col)
        {
            // Uses the column's ForwardTimeAccount, not its TimeAccount.
            return GetForward(contract, col.ForwardTimeAccount);
        }
    }
}
