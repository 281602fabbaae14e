/*
 * Loads cost unit bookings whose duty roster day belongs to given contracts, lies within a period
 * and has a given roster type. The rows are selected through a subquery on DutyRosters. LoadDuties
 * then reads those roster days in one pass per contract and sets them on the bookings. This means
 * ShiftDay does not have to read each day separately through the cache. LoadDuties only works
 * after the period constructor, since the other constructors leave m_contracts null.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataCostUnitWorkingTime_C : ts_DataBase_C<ts_DataCostUnitWorkingTime>
    {
        /// <summary>
        /// These three fields keep the period constructor's selection so that LoadDuties can read
        /// the same roster days again.
        /// </summary>
        private readonly Zeitraum m_period;
        private readonly List<ts_DataContract> m_contracts;
        private readonly ts_DataRosterType m_rosterType;

        public ts_DataCostUnitWorkingTime_C(TsDBA connection) : base(connection) { }
        public ts_DataCostUnitWorkingTime_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataCostUnitWorkingTime_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }

        /// <summary>The bookings on the duty roster days of the contracts in the period, of the roster type (the work plan when null).</summary>
        public ts_DataCostUnitWorkingTime_C(TsDBA connection, Zeitraum period, IEnumerable<ts_DataContract> contracts, ts_DataRosterType rosterType)
            : this(connection, period, contracts.ToList(), rosterType) { }

        private ts_DataCostUnitWorkingTime_C(TsDBA connection, Zeitraum period, List<ts_DataContract> contracts, ts_DataRosterType rosterType)
            : base(connection, new DutyDaysFilter(period, contracts.Select(n => n.ContractId).ToList(), rosterType), null)
        {
            m_period = period;
            m_contracts = contracts;
            m_rosterType = rosterType;
        }

        /// <summary>Reads the duty roster days of the bookings at once (per contract) and hands them to the bookings.</summary>
        public void LoadDuties()
        {
            // Returns without reading when the collection was built by a constructor without
            // contracts or loaded no bookings.
            if (m_contracts == null || Count == 0) return;
            // Each DutyRosterId may occur only once across all contracts, since ToDictionary
            // throws on a duplicate key.
            var days = m_contracts.SelectMany(c => new ts_DataDutyRoster_C(Connection, new DienstplanFilter(m_period) { Contract = c, DutyRosterType = m_rosterType }))
                .ToDictionary(n => n.DutyRosterId);
            // A booking whose day is not found keeps ShiftDay unset, and ShiftDay then reads the
            // day through the cache by its id when accessed.
            foreach (var item in this)
                if (days.TryGetValue(item.DutyRosterId, out var day)) item.ShiftDay = day;
        }

        private sealed class DutyDaysFilter : ts_DataFilter
        {
            private readonly Zeitraum m_period;
            private readonly List<int> m_contractIds;
            private readonly ts_DataRosterType m_rosterType;

            public DutyDaysFilter(Zeitraum period, List<int> contractIds, ts_DataRosterType rosterType)
            {
                m_period = period;
                m_contractIds = contractIds;
                m_rosterType = rosterType;
            }

            protected internal override void Apply(ts_Query q)
            {
                // Qualifies a DutyRosters column with the subquery's alias d.
                string d(string column) => "d." + q.C(column, "DutyRosters", "DutyRoster");
                // An empty contract list becomes IN (NULL), which is valid SQL and matches no row,
                // instead of the invalid IN ().
                var contracts = m_contractIds.Select(n => q.P(n)).DefaultIfEmpty("NULL");
                // Both period bounds are cut to dates and included. When no roster type is given,
                // the ArbeitsplanId type is used.
                q.Where($"{q.C("DutyRosterId")} IN (SELECT {d("DutyRosterId")} FROM {q.T("DutyRosters", "DutyRoster")} d WHERE {d("Date")} >= {q.P(m_period.Start.Date)} AND {d("Date")} <= {q.P(m_period.End.Date)}"
                    + $" AND {d("DutyRosterTypeId")} = {q.P(m_rosterType?.DutyRosterTypeId ?? ts_DataRosterType_C.ArbeitsplanId)} AND {d("ContractId")} IN ({string.Join(", ", contracts)}))");
            }
        }
    }
}
