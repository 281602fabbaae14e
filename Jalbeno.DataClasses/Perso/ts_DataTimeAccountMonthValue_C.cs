using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataTimeAccountMonthValue_C : ts_DataBase_C<ts_DataTimeAccountMonthValue>
    {
        public ts_DataTimeAccountMonthValue_C(TsDBA connection) : base(connection) { }
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, System.Collections.Generic.IEnumerable<ts_DataContract> contracts, Jalbeno.Framework.Tools.PeriodMonth period) : this(connection, period, contracts) { }
        /// <summary>The values of the contracts in the months of the period; null accounts or types: all of them.</summary>
        public ts_DataTimeAccountMonthValue_C(TsDBA connection, Jalbeno.Framework.Tools.PeriodMonth period, System.Collections.Generic.IEnumerable<ts_DataContract> contracts,
            System.Collections.Generic.IEnumerable<ts_DataTimeAccount> accounts = null, System.Collections.Generic.IEnumerable<ts_DataTimeAccountMonthValue.eZmType> types = null)
            : base(connection, new MonthValueFilter(period, contracts, accounts, types), null) { }

        private sealed class MonthValueFilter : ts_DataFilter
        {
            private readonly Jalbeno.Framework.Tools.PeriodMonth m_period;
            private readonly System.Collections.Generic.List<int> m_contracts, m_accounts, m_types;
            public MonthValueFilter(Jalbeno.Framework.Tools.PeriodMonth period, System.Collections.Generic.IEnumerable<ts_DataContract> contracts,
                System.Collections.Generic.IEnumerable<ts_DataTimeAccount> accounts, System.Collections.Generic.IEnumerable<ts_DataTimeAccountMonthValue.eZmType> types)
            {
                m_period = period;
                m_contracts = contracts?.Select(n => n.ContractId).ToList();
                m_accounts = accounts?.Where(n => n != null).Select(n => n.TimeAccountId).ToList();
                m_types = types?.Where(n => n != ts_DataTimeAccountMonthValue.eZmType.zmtAllTypes2).Select(n => (int)n).ToList();
                if (types != null && types.Contains(ts_DataTimeAccountMonthValue.eZmType.zmtAllTypes2)) m_types = null;
            }
            protected internal override void Apply(ts_Query q)
            {
                if (m_contracts != null) q.In("ContractId", m_contracts);
                if (m_accounts != null) q.In("TimeAccountId", m_accounts);
                if (m_types != null) q.In("ZmType", m_types);
                if (!m_period.Start.IsEmpty) q.Where($"{q.C("YearMonth")} >= {q.P(m_period.Start.Value)}");
                if (!m_period.End.IsEmpty) q.Where($"{q.C("YearMonth")} <= {q.P(m_period.End.Value)}");
            }
        }
    }
}
