/*
 * Collection of activity-subscription rows, read all at once, by key or through a filter. A
 * filter's Apply adds its condition to the query; ActivityFilter narrows the rows to one
 * ActivityId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivitySubscription_C : ts_DataBase_C<ts_DataActivitySubscription>
    {
        public ts_DataActivitySubscription_C(TsDBA connection) : base(connection) { }
        public ts_DataActivitySubscription_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The subscriptions the activity belongs to.</summary>
        public ts_DataActivitySubscription_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ActivityFilter(activity.ActivityId), null) { }

        private sealed class ActivityFilter : ts_DataFilter
        {
            /// <summary>
            /// Captured when the filter is built; later changes to the activity's key do not affect
            /// it.
            /// </summary>
            private readonly int m_activityId;
            public ActivityFilter(int activityId) { m_activityId = activityId; }
            protected internal override void Apply(ts_Query query) => query.Equal("ActivityId", m_activityId);
        }
        internal ts_DataActivitySubscription_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
