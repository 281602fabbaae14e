/*
 * Turns the set criteria into query conditions: roles and contracts as key lists, the period as an
 * overlap test.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Selects contract engagements: of contracts, for roles, overlapping a period (each criterion only when given).</summary>
    public class PersContractRolleFilter : ts_DataFilter
    {
        public IEnumerable<ts_DataRole> Roles { get; set; }
        public IEnumerable<int> ContractIds { get; set; }
        public Zeitraum? Period { get; set; }

        protected internal override void Apply(ts_Query query)
        {
            if (Roles != null) query.In("RoleId", Roles.Select(r => r.RoleId));
            if (ContractIds != null) query.In("ContractId", ContractIds);
            // An engagement overlaps when it starts no later than the period's end and ends no
            // earlier than its start. A missing start or end date counts as open on that side.
            if (Period is Zeitraum p)
            {
                query.Where($"({query.C("StartDate")} IS NULL OR {query.C("StartDate")} <= {query.P(DateOnly(p.End))})");
                query.Where($"({query.C("EndDate")} IS NULL OR {query.C("EndDate")} >= {query.P(DateOnly(p.Start))})");
            }
        }

        /// <summary>
        /// Drops the time of day, so a period ending 12 Mar 09:00 still takes an engagement
        /// starting 12 Mar.
        /// </summary>
        private static System.DateOnly DateOnly(System.DateTime value) => System.DateOnly.FromDateTime(value);
    }
}
