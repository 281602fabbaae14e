using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The month values (TimeAccountMonthValues) of the contracts on the accounts, in any of the months with their
    /// kinds of values (<see cref="PeriodTypens"/>); what is left null does not filter.
    /// </summary>
    public class TimeAccountFilter : ts_DataFilter
    {
        public IEnumerable<ts_DataContract> Contracts { get; set; }
        public IEnumerable<ts_DataTimeAccount> TimeAccounts { get; set; }
        public List<PeriodTypens> PeriodMonth { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Contracts != null) q.In("ContractId", Contracts.Select(n => n.ContractId));
            if (TimeAccounts != null) q.In("TimeAccountId", TimeAccounts.Where(n => n != null).Select(n => n.TimeAccountId));
            if (PeriodMonth == null) return;
            q.Where(PeriodMonth.Count == 0 ? "FALSE" : string.Join(" OR ", PeriodMonth.Select(p =>
                $"({q.C("YearMonth")} >= {q.P(p.PeriodMonth.Start.Value)} AND {q.C("YearMonth")} <= {q.P(p.PeriodMonth.End.Value)}"
                + (p.Type == null || p.Type.Count == 0 ? string.Empty : $" AND {q.C("ZmType")} IN ({string.Join(", ", p.Type.Select(t => q.P((int)t)))})") + ")")));
        }
    }
}
