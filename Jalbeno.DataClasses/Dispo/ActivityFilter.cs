using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects activities by key, production, type or a period their start lies in.</summary>
    public class ActivityFilter : ts_DataFilter
    {
        public ActivityFilter() { }
        public ActivityFilter(int activityId) { ActivityIds = new[] { activityId }; }

        public IEnumerable<int> ActivityIds { get; set; }
        public int? ProductionId { get; set; }
        public int? ActivityTypeId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        /// <summary>Also activities the user context may not see (rights are not narrowed here).</summary>
        public bool ShowActivitiesWithoutRights { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (ActivityIds != null) q.In("ActivityId", ActivityIds);
            if (ProductionId != null) q.Equal("ProductionId", ProductionId);
            if (ActivityTypeId != null) q.Equal("ActivityTypeId", ActivityTypeId);
            if (Start != null) q.Where($"{q.C("StartTime")} >= {q.P(Start.Value)}");
            if (End != null) q.Where($"{q.C("StartTime")} <= {q.P(End.Value)}");
            q.OrderBy = $"{q.C("StartTime")}, {q.C("ActivityId")}";
        }
    }
}
