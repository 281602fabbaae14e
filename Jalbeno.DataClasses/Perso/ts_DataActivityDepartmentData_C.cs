/*
 * Loads the ts_DataActivityDepartmentData rows of one activity by restricting the query to rows
 * whose ActivityId equals the given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataActivityDepartmentData_C : ts_DataBase_C<ts_DataActivityDepartmentData>
    {
        /// <summary>The department data of one activity.</summary>
        public ts_DataActivityDepartmentData_C(TsDBA connection, int activityId) : base(connection, new ActivityFilter(activityId), null) { }

        /// <summary>
        /// Keeps only the activity id and adds it to the query as a single equality condition when
        /// the collection is built.
        /// </summary>
        private sealed class ActivityFilter : ts_DataFilter
        {
            private readonly int m_activityId;
            public ActivityFilter(int activityId) { m_activityId = activityId; }
            protected internal override void Apply(ts_Query q) => q.Equal("ActivityId", m_activityId);
        }
    }
}
