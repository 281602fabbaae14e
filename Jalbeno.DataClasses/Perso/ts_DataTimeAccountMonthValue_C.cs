/*
 * Loads month values of time accounts, narrowed by contract, account, kind and month range, and
 * sums them per contract. The constructors hand their arguments to MonthValueFilter, which turns
 * each given list into an IN condition and the month range into bounds on the yyyymm column when
 * the query is built. LoadZeitkonten loads through that filter, narrows the rows to a department
 * in memory when no contracts are given, and groups the result by contract.
 */
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataTimeAccountMonthValue_C : ts_DataBase_C<ts_DataTimeAccountMonthValue>
    {
        public ts_DataTimeAccountMonthValue_C(TsDBA connection) : base(connection) { }
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, TimeAccountFilter filter) : base(connection, filter, null) { }
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
        /// <summary>
        /// Only reorders the arguments for the full constructor below, so every account and every
        /// kind are loaded.
        /// </summary>
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, System.Collections.Generic.IEnumerable<ts_DataContract> contracts, Jalbeno.Framework.Tools.PeriodMonth period) : this(connection, period, contracts) { }
        /// <summary>The values of the contracts in the months of the period; null accounts or types: all of them.</summary>
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, Jalbeno.Framework.Tools.PeriodMonth period, System.Collections.Generic.IEnumerable<ts_DataContract> contracts,
            System.Collections.Generic.IEnumerable<ts_DataTimeAccount> accounts = null, System.Collections.Generic.IEnumerable<ts_DataTimeAccountMonthValue.eZmType> types = null)
            : base(connection, new MonthValueFilter(period, contracts, accounts, types), null) { }

        /// <summary>Whether the current user may write month values in the owner group (write right on the duty roster).</summary>
        public static bool CanCurrentUserWrite(Jalbeno.DataClasses.Security.ts_DataOwnerGroup ownerGroup)
            => Global.ts_evt.Security.User.RightInGroup(ownerGroup, Jalbeno.DataClasses.Security.ts_DataPermission.ts_PermissionArea.DutyRoster) >= Jalbeno.DataClasses.Security.GroupRight.Write;

        /// <summary>The sum of a contract's month values.</summary>
        public class ContractValue
        {
            public int ContractId { get; set; }
            public double Value { get; set; }
        }

        /// <summary>
        /// The values of the type (zmtAllTypes2: all types) on the accounts in the months, summed per contract: of the
        /// contracts given, else of the contracts whose department in the value's month is the department.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ContractValue> LoadZeitkonten(Jalbeno.Framework.Tools.PeriodMonth period, System.Collections.Generic.IEnumerable<ts_DataContract> contracts,
            ts_DataDepartment department, System.Collections.Generic.IEnumerable<ts_DataTimeAccount> accounts, ts_DataTimeAccountMonthValue.eZmType type)
        {
            // Passes the single kind as a list; zmtAllTypes2 there makes the filter drop the kind
            // condition.
            var values = new ts_DataTimeAccountMonthValue_C(Global.ts_evt.aktConnection, period, contracts, accounts, new[] { type }).AsEnumerable();
            // The department test runs in memory after loading, per value and for the value's own
            // month, so a contract that moved departments counts only its months in this one.
            if (contracts == null && department != null)
                values = values.Where(n => n.Contract?.GetContractDepartment(n.Period)?.WorkArea?.DepartmentId == department.DepartmentId);
            // Contracts without values are absent from the result. Example: values 2.5 and -1 of
            // contract 7 give one entry {7, 1.5}. ToList runs the query and the filter once.
            return values.GroupBy(n => n.ContractId).Select(g => new ContractValue { ContractId = g.Key, Value = g.Sum(n => n.DataValue) }).ToList();
        }

        private sealed class MonthValueFilter : ts_DataFilter
        {
            private readonly Jalbeno.Framework.Tools.PeriodMonth m_period;
            /// <summary>
            /// A null list leaves its column unfiltered.
            /// </summary>
            private readonly System.Collections.Generic.List<int> m_contracts, m_accounts, m_types;
            public MonthValueFilter(Jalbeno.Framework.Tools.PeriodMonth period, System.Collections.Generic.IEnumerable<ts_DataContract> contracts,
                System.Collections.Generic.IEnumerable<ts_DataTimeAccount> accounts, System.Collections.Generic.IEnumerable<ts_DataTimeAccountMonthValue.eZmType> types)
            {
                m_period = period;
                m_contracts = contracts?.Select(n => n.ContractId).ToList();
                // Null accounts are skipped rather than read.
                m_accounts = accounts?.Where(n => n != null).Select(n => n.TimeAccountId).ToList();
                m_types = types?.Where(n => n != ts_DataTimeAccountMonthValue.eZmType.zmtAllTypes2).Select(n => (int)n).ToList();
                // zmtAllTypes2 anywhere in the kinds means all kinds: e.g. {Correction,
                // zmtAllTypes2} gives null and no ZmType condition.
                if (types != null && types.Contains(ts_DataTimeAccountMonthValue.eZmType.zmtAllTypes2)) m_types = null;
            }
            protected internal override void Apply(ts_Query q)
            {
                if (m_contracts != null) q.In("ContractId", m_contracts);
                if (m_accounts != null) q.In("TimeAccountId", m_accounts);
                if (m_types != null) q.In("ZmType", m_types);
                // YearMonth is stored as yyyymm, so plain integer comparison orders months; e.g.
                // 202311 to 202402 spans the year change. An empty start or end leaves that side
                // open.
                if (!m_period.Start.IsEmpty) q.Where($"{q.C("YearMonth")} >= {q.P(m_period.Start.Value)}");
                if (!m_period.End.IsEmpty) q.Where($"{q.C("YearMonth")} <= {q.P(m_period.End.Value)}");
            }
        }
    }
}
