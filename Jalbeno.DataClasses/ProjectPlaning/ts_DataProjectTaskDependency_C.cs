using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProjectTaskDependency_C : ts_DataBase_C<ts_DataProjectTaskDependency>
    {
        public ts_DataProjectTaskDependency_C(TsDBA connection) : base(connection) { }

        /// <summary>
        /// The links that start or end at one of the rows' activities (the milestone activity rows). <paramref name="preload"/>
        /// is a hint for the linked rows; they are read on first use anyway.
        /// </summary>
        public ts_DataProjectTaskDependency_C(TsDBA connection, IEnumerable<IProductionTask> tasks, bool preload)
            : base(connection, new ActivityLinks(tasks.OfType<ActivityTask>().Select(n => n.Activity.ActivityId).Distinct().ToList()), null) { }

        private sealed class ActivityLinks : ts_DataFilter
        {
            private readonly IList<int> m_activityIds;
            public ActivityLinks(IList<int> activityIds) { m_activityIds = activityIds; }

            protected internal override void Apply(ts_Query q)
            {
                if (m_activityIds.Count == 0) { q.Where("FALSE"); return; }
                var ids = string.Join(", ", m_activityIds.Select(n => q.P(n)));
                q.Where($"{q.C("PredecessorActivityId")} IN ({ids}) OR {q.C("SuccessorActivityId")} IN ({ids})");
            }
        }
    }
}
