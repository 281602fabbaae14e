/*
 * Loads bonus bookings for a date range, optionally narrowed to some contracts and some bonuses.
 * Each narrowing is applied only when its argument is not null.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The bonus entries of contracts in a period, optionally of some bonuses only.</summary>
    public class ts_DataBonusRosterData_C : ts_DataBase_C<ts_DataBonusRosterData>
    {
        /// <summary>
        /// The false argument is passed to the base constructor as is.
        /// </summary>
        public ts_DataBonusRosterData_C(TsDBA connection) : base(connection, false) { }

        /// <summary>
        /// Null contracts or bonuses leave that column unrestricted; the sequences are kept as
        /// given and are enumerated only when the filter is applied.
        /// </summary>
        public ts_DataBonusRosterData_C(TsDBA connection, Zeitraum period, IEnumerable<ts_DataContract> contracts, IEnumerable<ts_DataBonus> bonuses = null)
            : base(connection, new BonusFilter(period, contracts, bonuses), null) { }

        private sealed class BonusFilter : ts_DataFilter
        {
            private readonly Zeitraum m_period;
            private readonly IEnumerable<ts_DataContract> m_contracts;
            private readonly IEnumerable<ts_DataBonus> m_bonuses;

            public BonusFilter(Zeitraum period, IEnumerable<ts_DataContract> contracts, IEnumerable<ts_DataBonus> bonuses)
            {
                m_period = period;
                m_contracts = contracts;
                m_bonuses = bonuses;
            }

            protected internal override void Apply(ts_Query query)
            {
                // BETWEEN includes both ends, and both bounds are cut to dates first. A period
                // from 01.01 10:00 to 31.01 08:00 therefore takes every booking from 01.01 through
                // 31.01.
                query.Where($"{query.C("Date")} BETWEEN {query.P(System.DateOnly.FromDateTime(m_period.Start))} AND {query.P(System.DateOnly.FromDateTime(m_period.End))}");
                if (m_contracts != null) query.In("ContractId", m_contracts.Select(c => c.ContractId));
                if (m_bonuses != null) query.In("BonusId", m_bonuses.Select(b => b.BonusId));
            }
        }
    }
}
