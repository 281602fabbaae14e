using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The sums of the contracts' work plan days in a period, one row a contract that has days.</summary>
    public class SummenDAL
    {
        /// <summary>What is summed: the minutes worked, or the regular (debit) minutes of the days.</summary>
        public enum SumArt
        {
            Working = 0,
            Regular = 1,
        }

        /// <summary>The sum of one contract (minutes).</summary>
        public class SumRow
        {
            public int ContractId { get; set; }
            public double Summe { get; set; }
        }

        private readonly Zeitraum m_period;
        private readonly IList<ts_DataContract> m_contracts;
        private readonly ts_DataUser m_user;

        public SummenDAL(Zeitraum period, IEnumerable<ts_DataContract> contracts, ts_DataUser user = null)
        {
            m_period = period;
            m_contracts = contracts.Distinct().ToList();
            m_user = user;
        }

        public IEnumerable<SumRow> GetDataReader(SumArt art)
        {
            if (m_contracts.Count == 0)
                return Enumerable.Empty<SumRow>();
            var days = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(m_period) { Contracts = m_contracts, DutyRosterType = ts_DataRosterType_C.GetArbeitsplan() }, m_user)
                .GetDutyDays();
            return days.GroupBy(n => n.ContractId)
                .Select(g => new SumRow { ContractId = g.Key, Summe = g.Sum(n => art == SumArt.Regular ? n.RegularWorkingTimeMinutes : n.TotalWorkingMinutesWithPaidOffWorkingMinutes) })
                .ToList();
        }
    }
}
