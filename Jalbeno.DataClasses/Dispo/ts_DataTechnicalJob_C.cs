/*
 * Typed collection of technical jobs. The plain and id constructors pass straight through, while
 * the activity and role constructors each give the base a filter: the private ActivityFilter for
 * the activity, or a ByColumn on RoleId for the role.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataTechnicalJob_C : ts_DataBase_C<ts_DataTechnicalJob>
    {
        public ts_DataTechnicalJob_C(TsDBA connection) : base(connection) { }
        public ts_DataTechnicalJob_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The technical jobs of the activity.</summary>
        public ts_DataTechnicalJob_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ActivityFilter(activity.ActivityId), null) { }
        /// <summary>The technical jobs planned for the role.</summary>
        public ts_DataTechnicalJob_C(TsDBA connection, ts_DataRole role) : base(connection, new ByColumn("RoleId", role.RoleId), null) { }

        /// <summary>
        /// Keeps only rows whose ActivityId equals the id captured in the constructor. The int is
        /// copied, so a later change to the activity's id does not change the filter.
        /// </summary>
        private sealed class ActivityFilter : ts_DataFilter
        {
            private readonly int m_activityId;
            public ActivityFilter(int activityId) { m_activityId = activityId; }
            /// <summary>
            /// Adds a single equality condition to the query being built.
            /// </summary>
            protected internal override void Apply(ts_Query query) => query.Equal("ActivityId", m_activityId);
        }
    }
}
