/*
 * Builds and caches, per contract, lists of holiday/balance pairs for the bank-holiday account's
 * year-close period that contains a reference date, and answers lookups for single roster entries
 * from that cache. Both constructors fix the reference date and fill the cache for the contracts'
 * departments. Later lookups for an unseen contract compute it on demand and add it. Contracts are
 * grouped by their department on the reference date, and each department's year-close periods
 * choose the start month. Each successful computation also widens m_minDate and m_maxDate, which
 * CompletePeriod exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class HolidayBalanceService
    {
        /// <summary>
        /// Takes the period's start as reference date and loads the department's contracts for the
        /// whole period, including those whose main department is elsewhere, computing all their
        /// pairs in one pass.
        /// </summary>
        public HolidayBalanceService(ts_DataDepartment department, Zeitraum period)
        {
            m_date = period.Start;
            var filter = new ContractFilter() { Department = department, Period = period, OnlyMainDepartment = false };
            m_data = GetHolidayBalance(new KeyValuePair<ts_DataDepartment, IEnumerable<ts_DataContract>>(department, new ts_DataContract_C(ts_evt.aktConnection, filter, null)));
        }

        public HolidayBalanceService(IEnumerable<ts_DataContract> contracts, DateTime date)
        {
            m_date = date;
            // Contracts with no department on the date get a null key and are dropped by the
            // filter below, so they get no cache entry here.
            var departments = contracts.GroupBy(c => c.GetContractDepartment(Date.FromDateTime(date))?.WorkArea.Department);
            m_data = new Dictionary<ts_DataContract, IList<HolidayBalancePair>>();
            foreach (var departmentGroup in departments.Where(n => n.Key != null))
            {
                var department = departmentGroup.Key;
                var itemsInDepartment = departmentGroup;
                foreach (var balanceItem in GetHolidayBalance(new KeyValuePair<ts_DataDepartment, IEnumerable<ts_DataContract>>(department, itemsInDepartment)))
                {
                    m_data.Add(balanceItem);
                }
            }
        }

        /// <summary>
        /// Maps each contract to its pairs; filled by the constructors and extended lazily by
        /// GetHolidayBalance(contract).
        /// </summary>
        private readonly IDictionary<ts_DataContract, IList<HolidayBalancePair>> m_data;
        private readonly DateTime m_date;
        /// <summary>
        /// The base period bounds act as "not yet set" markers: the first computation overwrites
        /// them unconditionally, and later ones only widen the span. Field initializers run before
        /// the constructor bodies, so this already holds for the constructors' own computation.
        /// </summary>
        private DateTime m_minDate = ts_DateTime.BaseDatePeriod.Start;
        private DateTime m_maxDate = ts_DateTime.BaseDatePeriod.End;

        /// <summary>
        /// A positive HolidayCount treats the entry as a holiday and returns its matched balance,
        /// or the forward balance. A negative count treats it as a balance and returns its matched
        /// holiday, or the forward holiday. Zero, no match or several matches yield null.
        /// </summary>
        public object GetHolidayOrBalance(IDataDienstplanEintrag source)
        {
            var balanceCollection = GetHolidayBalance(source.Contract);

            if (source.HolidayCount > 0)
            {
                var bal = balanceCollection
                    .Where(e => e.Holiday != null && e.Holiday.DutyRosterId == source.DutyRosterId).ToList();
                if (bal.Count == 1)
                {
                    // The object cast gives both ?? operands a common type.
                    return bal[0].Balance ?? (object)bal[0].BalanceForward;
                }
            }
            else if (source.HolidayCount < 0)
            {
                var bal = balanceCollection
                    .Where(e => e.Balance != null && e.Balance.DutyRosterId == source.DutyRosterId).ToList();
                if (bal.Count == 1)
                {
                    return bal[0].Holiday ?? (object)bal[0].HolidayForward;
                }
            }

            return null;
        }

        /// <summary>
        /// determines holiday if positive, else time account balance
        /// </summary>
        public string GetHolidayOrBalanceInfo(IDataDienstplanEintrag source)
        {
            var holidayOrBalance = GetHolidayOrBalance(source);
            if (holidayOrBalance == null)
                return string.Empty;
            // Roster entries are shown by their date; any other value falls back to ToString.
            var asTS = holidayOrBalance as IDataDienstplanEintrag;
            if (asTS != null)
            {
                return asTS.Date.ToShortDateString();
            }

            return holidayOrBalance.ToString();
        }

        public IList<HolidayBalancePair> GetHolidayBalance(ts_DataContract contract)
        {
            if (!m_data.ContainsKey(contract))
            {
                var otherItems = GetHolidayBalance(new[] { contract });
                m_data.AddRange(otherItems);
            }

            // Still absent when the contract has no department on the reference date, or there is
            // no bank-holiday account or matching close period. The empty list is not cached, so
            // such a contract is recomputed on every call.
            if (!m_data.ContainsKey(contract))
            {
                return new List<HolidayBalancePair>();
            }
            return m_data[contract];
        }

        public IDictionary<ts_DataContract, IList<HolidayBalancePair>> GetHolidayBalance(IEnumerable<ts_DataContract> contracts)
        {
            // The department is taken at the reference date fixed at construction.
            var departments = contracts.GroupBy(c => c.GetContractDepartment(Date.FromDateTime(m_date))?.WorkArea.Department);
            var ret = new Dictionary<ts_DataContract, IList<HolidayBalancePair>>();
            foreach (var departmentGroup in departments.Where(n => n.Key != null))
            {
                ret.AddRange(GetHolidayBalance(new KeyValuePair<ts_DataDepartment, IEnumerable<ts_DataContract>>(departmentGroup.Key, departmentGroup)));
            }
            return ret;
        }

        private IDictionary<ts_DataContract, IList<HolidayBalancePair>> GetHolidayBalance(KeyValuePair<ts_DataDepartment, IEnumerable<ts_DataContract>> contracts)
        {
            bool IsMonthWeekPeriod = false;

            // Without a bank-holiday account, no contract of the department gets an entry.
            var holidayAccount = ts_DataTimeAccount_C.GetBankHoliday();
            if (holidayAccount == null)
            {
                return new Dictionary<ts_DataContract, IList<HolidayBalancePair>>();
            }
            IsMonthWeekPeriod = holidayAccount.IsMonthWeekPeriod;
            // Picks the department's period of the account's close type whose month range contains
            // the reference date; months are read week-based when the account says so.
            var close = contracts.Key.Periods.FirstOrDefault(p => p.YearCloseTypeId == holidayAccount.YearCloseTypeId && p.PeriodMonth.ContainsDate(m_date, IsMonthWeekPeriod));
            if (close == null)
            {
                return new Dictionary<ts_DataContract, IList<HolidayBalancePair>>();
            }

            YearMonth startMonth = close.PeriodMonth.Start;

            var closeMonth = close.PeriodMonth;

            // The previous period is the one of the same type ending in the month just before the
            // current one starts; for example, a period starting in January matches one ending in
            // December.
            var prevYearClose = contracts.Key.Periods.FirstOrDefault(n =>
                    n.YearCloseTypeId == holidayAccount.YearCloseTypeId && n.BisYearMonth == close.PeriodMonth.Start.AddMonths(-1));

            // If that previous period is no longer open, computation starts at its first month. A
            // missing or open one leaves the start at the current period.
            if (prevYearClose != null && prevYearClose.CloseState != ts_DataYearClosePeriod.CloseStateTypes.Open)
            {
                startMonth = prevYearClose.PeriodMonth.Start;
                if (prevYearClose.PeriodMonth.Start.GetFirstDate(IsMonthWeekPeriod) < m_minDate || m_minDate == ts_DateTime.BaseDatePeriod.Start)
                {
                    m_minDate = prevYearClose.PeriodMonth.Start.GetFirstDate(IsMonthWeekPeriod);
                }
            }
            else
            {
                if (closeMonth.Start.GetFirstDate(IsMonthWeekPeriod) < m_minDate || m_minDate == ts_DateTime.BaseDatePeriod.Start)
                {
                    m_minDate = closeMonth.Start.GetFirstDate(IsMonthWeekPeriod);
                }
            }
            // The end always comes from the current period, even when the start was moved back.
            if (closeMonth.End.GetLastDate(IsMonthWeekPeriod) > m_maxDate || m_maxDate == ts_DateTime.BaseDatePeriod.End)
            {
                m_maxDate = closeMonth.End.GetLastDate(IsMonthWeekPeriod);
            }

            // Hands the department's contracts and the chosen start month to the overload that
            // builds the pairs.
            return GetHolidayBalance(contracts.Value, startMonth);
        }

        public Zeitraum CompletePeriod
        {
            get
            {
                // Until a computation gets past the close-period lookup, this is still the base
                // period.
                return new Zeitraum(m_minDate, m_maxDate);
            }
        }
    }
}
