/*
 * Loads the day notes of given categories in a period, sorted by date and then by category.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDayNote_C : ts_DataBase_C<ts_DataDayNote>
    {
        public ts_DataDayNote_C(TsDBA connection) : base(connection) { }
        /// <summary>The notes of the categories on the days of the period.</summary>
        public ts_DataDayNote_C(TsDBA connection, IEnumerable<int> categoryIds, Zeitraum period) : base(connection, new NotesFilter(categoryIds, period), null) { }
        /// <summary>
        /// Projects the categories to their ids; the projection is evaluated once, when NotesFilter
        /// copies it to an array.
        /// </summary>
        public ts_DataDayNote_C(TsDBA connection, IEnumerable<ts_DataDayNoteCategory> categories, Zeitraum period)
            : this(connection, categories.Select(n => n.DayNoteCategoryId), period) { }

        private sealed class NotesFilter : ts_DataFilter
        {
            private readonly int[] m_categoryIds;
            private readonly Zeitraum m_period;
            /// <summary>
            /// The array holds a snapshot of the ids, so later changes to the source sequence do
            /// not alter the query.
            /// </summary>
            public NotesFilter(IEnumerable<int> categoryIds, Zeitraum period) { m_categoryIds = categoryIds.ToArray(); m_period = period; }
            protected internal override void Apply(ts_Query q)
            {
                q.In("DayNoteCategoryId", m_categoryIds);
                // The start is included from midnight, but the end is excluded and compared as
                // given. With End at 31.01 00:00, notes of 31.01 are left out; with End at 31.01
                // 12:00, they are included, because note dates are stored without time.
                q.Where($"{q.C("Date")} >= {q.P(m_period.Start.Date)} AND {q.C("Date")} < {q.P(m_period.End)}");
                q.OrderBy = $"{q.C("Date")}, {q.C("DayNoteCategoryId")}";
            }
        }
    }
}
