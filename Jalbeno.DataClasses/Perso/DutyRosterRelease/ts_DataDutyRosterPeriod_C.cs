/*
 * Loads the roster periods of a set of departments that overlap a time span. A private filter
 * builds the department, overlap and activity conditions and the sort order. The constructor with
 * a nullable span widens a missing span to the whole DateTime range before passing it on.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    public class ts_DataDutyRosterPeriod_C : ts_DataBase_C<ts_DataDutyRosterPeriod>
    {
        /// <summary>The roster periods of the departments that overlap the period; inactive ones only when asked for.</summary>
        public ts_DataDutyRosterPeriod_C(TsDBA connection, IEnumerable<ts_DataDepartment> departments, Zeitraum period, bool withInactive)
            : base(connection, new PeriodFilter(departments.Select(n => n.DepartmentId).ToArray(), period, withInactive), null) { }

        /// <summary>As above; all periods of the departments when no period is given.</summary>
        public ts_DataDutyRosterPeriod_C(TsDBA connection, IEnumerable<ts_DataDepartment> departments, Zeitraum? period, bool withInactive)
            : this(connection, departments, period ?? new Zeitraum(System.DateTime.MinValue, System.DateTime.MaxValue), withInactive) { }

        /// <summary>
        /// Holds the department ids, the span and the inactive switch that the constructor passes,
        /// and turns them into query conditions.
        /// </summary>
        private sealed class PeriodFilter : ts_DataFilter
        {
            private readonly int[] m_departments;
            private readonly Zeitraum m_period;
            private readonly bool m_withInactive;

            public PeriodFilter(int[] departments, Zeitraum period, bool withInactive)
            {
                m_departments = departments;
                m_period = period;
                m_withInactive = withInactive;
            }

            protected internal override void Apply(ts_Query q)
            {
                q.In("DepartmentId", m_departments);
                // Overlap test on dates only: a period is kept when it starts on or before the
                // span's last day and ends on or after its first day. For example, a period from
                // day 1 to day 10 matches a span from day 10 to day 12, but not one from day 11 to
                // day 12.
                q.Where($"{q.C("Start")} <= {q.P(m_period.End.Date)}");
                q.Where($"{q.C("End")} >= {q.P(m_period.Start.Date)}");
                if (!m_withInactive) q.Where($"NOT {q.C("IsInactive")}");
                // Sorts by start, then by id, so periods that start on the same day keep a fixed
                // order.
                q.OrderBy = $"{q.C("Start")}, {q.C("DutyRosterPeriodId")}";
            }
        }
    }
}
