using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects activities by key, production, type or a period their start lies in.</summary>
    public class ActivityFilter : ts_DataFilter
    {
        public ActivityFilter() { }
        public ActivityFilter(int activityId) { ActivityIds = new[] { activityId }; }
        /// <summary>The activities starting in the period.</summary>
        public ActivityFilter(Zeitraum period) { Period = period; }

        public IEnumerable<int> ActivityIds { get; set; }
        public int? ProductionId { get; set; }
        public int? ActivityTypeId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        /// <summary>The span the activities' start lies in (Start to End; an open side is unbounded).</summary>
        public Zeitraum Period
        {
            get => new Zeitraum(Start, End);
            set
            {
                Start = value.Start == DateTime.MinValue ? null : value.Start;
                End = value.End == DateTime.MaxValue ? null : value.End;
            }
        }
        public ts_DataProduction Production { get; set; }
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        /// <summary>The activity types to read; all when null.</summary>
        public IEnumerable<ts_DataActivityType> Categories { get; set; }
        public IEnumerable<ts_DataLocation> Stages { get; set; }
        public IEnumerable<ts_DataActivityStatus> Status { get; set; }
        /// <summary>Also activities the user context may not see (rights are not narrowed here).</summary>
        public bool ShowActivitiesWithoutRights { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (ActivityIds != null) q.In("ActivityId", ActivityIds);
            if (ProductionId != null) q.Equal("ProductionId", ProductionId);
            if (ActivityTypeId != null) q.Equal("ActivityTypeId", ActivityTypeId);
            if (Production != null) q.Equal("ProductionId", Production.ProductionId);
            if (Productions != null) q.In("ProductionId", Productions.Select(n => n.ProductionId));
            if (Categories != null) q.In("ActivityTypeId", Categories.Select(n => n.ActivityTypeId));
            if (Stages != null) q.In("LocationId", Stages.Select(n => n.LocationId));
            if (Status != null) q.In("ActivityStatusId", Status.Select(n => n.ActivityStatusId));
            if (Start != null) q.Where($"{q.C("StartTime")} >= {q.P(Start.Value)}");
            if (End != null) q.Where($"{q.C("StartTime")} <= {q.P(End.Value)}");
            q.OrderBy = $"{q.C("StartTime")}, {q.C("ActivityId")}";
        }
    }
}
