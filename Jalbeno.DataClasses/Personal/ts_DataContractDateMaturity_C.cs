/*
 * Loads maturity sets by key, by contract date, or by a list of engagements, and can fill in their
 * contract dates with one query. EngagementFilter matches maturities through a subquery on
 * ContractDates, so the dates of the engagements need not be read first.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDateMaturity_C : ts_DataBase_C<ts_DataContractDateMaturity>
    {
        public ts_DataContractDateMaturity_C(TsDBA connection) : base(connection) { }
        public ts_DataContractDateMaturity_C(TsDBA connection, int id) : base(connection, id) { }

        public ts_DataContractDateMaturity_C(TsDBA connection, ts_DataContractDate date) : base(connection, new ByColumn("ContractDateId", date.ContractDateId), null) { }

        /// <summary>The maturities of the contract dates of the engagements.</summary>
        public ts_DataContractDateMaturity_C(TsDBA connection, IEnumerable<ts_DataContractEngagement> engagements)
            : base(connection, new EngagementFilter(engagements.Select(n => n.ContractEngagementId).ToList()), null) { }

        /// <summary>Reads the contract dates of all maturities at once.</summary>
        public void LoadContractDate()
        {
            // Each date id is asked for once: maturities on dates 5, 5 and 7 give ids [5, 7]. With
            // no maturities, no query is run.
            var ids = this.Select(n => n.ContractDateId).Distinct().ToList();
            if (ids.Count == 0) return;
            var dates = new ts_DataContractDate_C(Connection, new ContractDateFilter { ContractDateIds = ids }).ToDictionary(n => n.ContractDateId);
            // A maturity whose date was not returned keeps its ContractDate unset and falls back
            // to the cache lookup when it is read.
            foreach (var item in this)
                if (dates.TryGetValue(item.ContractDateId, out var date)) item.ContractDate = date;
        }

        private sealed class EngagementFilter : ts_DataFilter
        {
            private readonly List<int> m_ids;
            public EngagementFilter(List<int> ids) { m_ids = ids; }
            protected internal override void Apply(ts_Query q)
            {
                // An empty id list would give an invalid "IN ()" clause, so the filter matches no
                // rows instead.
                if (m_ids.Count == 0) { q.Where("FALSE"); return; }
                var dates = q.T("ContractDates", "ContractDate");
                // Each engagement id goes in as its own query parameter through q.P, and the inner
                // table and columns are named through q.T and q.C.
                q.Where($"{q.C("ContractDateId")} IN (SELECT d.{q.C("ContractDateId", "ContractDates", "ContractDate")} FROM {dates} d WHERE d.{q.C("ContractEngagementId", "ContractDates", "ContractDate")} IN ({string.Join(", ", m_ids.Select(n => q.P(n)))}))");
            }
        }
    }
}
