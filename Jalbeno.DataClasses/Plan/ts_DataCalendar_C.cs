/*
 * Loads calendar notes, all of them or one period's, through a filter that adds a date range and
 * an order by date to the query.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataCalendar_C : ts_DataBase_C<ts_DataCalendar>
    {
        public ts_DataCalendar_C(TsDBA connection) : base(connection) { }

        /// <summary>The calendar notes of the days of the period.</summary>
        public ts_DataCalendar_C(TsDBA connection, Zeitraum period) : base(connection, new PeriodFilter(period), null) { }

        private sealed class PeriodFilter : ts_DataFilter
        {
            private readonly Zeitraum m_period;
            public PeriodFilter(Zeitraum period) { m_period = period; }

            protected internal override void Apply(ts_Query q)
            {
                // BETWEEN includes both ends, and stored dates carry no time, so a period from 3
                // to 5 May returns the notes of all three days.
                q.Where($"{q.C("Date")} BETWEEN {q.P(m_period.Start.Date)} AND {q.P(m_period.End.Date)}");
                q.OrderBy = q.C("Date");
            }
        }
    }
}
