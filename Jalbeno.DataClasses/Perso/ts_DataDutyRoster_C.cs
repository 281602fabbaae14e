using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDutyRoster_C : ts_DataBase_C<ts_DataDutyRoster>
    {
        public ts_DataDutyRoster_C(TsDBA connection, int dutyRosterId) : base(connection, dutyRosterId) { }
        public ts_DataDutyRoster_C(TsDBA connection, DienstplanFilter filter) : base(connection, filter, null) { }
        public ts_DataDutyRoster_C(TsDBA connection, DienstplanFilter filter, Security.ts_DataUser userContext) : base(connection, filter, userContext) { }

        /// <summary>The loaded rows as duty days, in date order.</summary>
        public IEnumerable<DutyDay> GetDutyDays() => this.Select(n => new DutyDay(n));

        /// <summary>
        /// Copies the days of the department's contracts in the period from the source roster type into the target
        /// type: the target's days there are replaced by copies of the source's.
        /// </summary>
        public static void Copy(TsDBA connection, Jalbeno.Framework.Tools.Zeitraum period, ts_DataRosterType source, ts_DataRosterType target, ts_DataDepartment department)
        {
            foreach (var old in new ts_DataDutyRoster_C(connection, new DienstplanFilter(period) { Department = department, DutyRosterType = target }).ToList())
                old.Delete();
            foreach (var row in new ts_DataDutyRoster_C(connection, new DienstplanFilter(period) { Department = department, DutyRosterType = source }).ToList())
                row.CopyTo(target).Save();
        }

        /// <summary>Reads the cost unit working times of the rows at once; each row keeps its own.</summary>
        public static void LoadCostUnitWorkingTime(IEnumerable<ts_DataDutyRoster> rosters)
        {
            var rows = rosters.Where(n => !n.IsNew).ToList();
            if (rows.Count == 0) return;
            var times = new ts_DataCostUnitWorkingTime_C(rows[0].Connection ?? Global.ts_evt.aktConnection, new DutyRosterIdsFilter(rows.Select(n => n.DutyRosterId).ToList()))
                .ToLookup(n => n.DutyRosterId);
            foreach (var row in rows)
                row.CostUnitWorkingTimes = times[row.DutyRosterId].ToList();
        }

        private sealed class DutyRosterIdsFilter : ts_DataFilter
        {
            private readonly List<int> m_ids;
            public DutyRosterIdsFilter(List<int> ids) { m_ids = ids; }
            protected internal override void Apply(ts_Query query) => query.In("DutyRosterId", m_ids);
        }

        /// <summary>Reads the casts of the persons in the period at once; each row keeps those of its contract and day.</summary>
        public void LoadCast(Jalbeno.Framework.Tools.Zeitraum period, IEnumerable<Personal.ts_DataPerson> persons)
        {
            var rows = this.Where(n => !n.IsNew).ToList();
            if (rows.Count == 0) return;
            var casts = new Dispo.ts_DataCast_C(rows[0].Connection ?? Global.ts_evt.aktConnection,
                new Dispo.CastFilter { Period = period, PersonIds = string.Join(",", persons.Select(n => n.PersonId)) }).ToList();
            foreach (var row in rows)
                row.LoadedCast = casts.Where(n => n.ContractId == row.ContractId && n.Activity.Start.Date == row.Date.Date).ToList();
        }

        /// <summary>Of the debit plan entries, the one of the highest ranked debit plan for each contract and day.</summary>
        public static IEnumerable<DutyDay> GetLatestDebit(ts_DataDutyRoster_C rosters)
            => rosters.GetDutyDays().GroupBy(n => (n.ContractId, n.Date.Date))
                .Select(g => g.OrderByDescending(n => n.DutyRosterTypes?.DutyRosterEntryTypeRank ?? int.MinValue).First());
    }
}
