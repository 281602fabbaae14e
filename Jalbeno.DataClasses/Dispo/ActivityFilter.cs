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
            ApplyProductions(q);
            if (Categories != null) q.In("ActivityTypeId", Categories.Select(n => n.ActivityTypeId));
            if (Stages != null) q.In("LocationId", Stages.Select(n => n.LocationId));
            if (Status != null) q.In("ActivityStatusId", Status.Select(n => n.ActivityStatusId));
            if (Start != null) q.Where($"{q.C("StartTime")} >= {q.P(Start.Value)}");
            if (End != null) q.Where($"{q.C("StartTime")} <= {q.P(End.Value)}");
            q.OrderBy = $"{q.C("StartTime")}, {q.C("ActivityId")}";
            ApplyMore(q);
        }

        /// <summary>What loaders read along with the activities (a hint; the data is read on first use anyway).</summary>
        [Flags]
        public enum PreLoading : long
        {
            None = 0,
            NoPreLoadings = None,
            Production = 1L << 0,
            AuffDetails = 1L << 1,
            Cast = 1L << 2,
            DepartmentInformations = 1L << 3,
            Department = 1L << 4,
            ActivityHistory = 1L << 5,
            History = ActivityHistory,
            ProductionNo = 1L << 6,
            ResourceObjects = 1L << 7,
            ActivityJob = 1L << 8,
            ParentActivity = 1L << 9,
            ActivityMetadata = 1L << 10,
            IncludeActivityTypeRoles = 1L << 11,
            eventsCategory = 1L << 12,
            ActivityType = 1L << 13,
            Location = 1L << 14,
            Participants = 1L << 15,
            PublicRoles = 1L << 16,
            Subscriptions = 1L << 17,
            WithSubscriptions = Subscriptions,
            Data = 1L << 18,
            RehearsalData = 1L << 19,
            Rolle = 1L << 20,
            PreLoadEverythingEllse = 1L << 21,
            LoadMinimal = Production | ActivityType | Location,
            LoadMinimalAndExtended = LoadMinimal | AuffDetails | Subscriptions,
            All = (1L << 22) - 1
        }

        public PreLoading Preload { get; set; }
        /// <summary>Only activities one of the persons is cast in.</summary>
        public IEnumerable<Personal.ts_DataPerson> Persons { get; set; }
        /// <summary>Only activities of the types of the base selection.</summary>
        public ts_DataActivityType_C.ts_BaseCategorys? BaseCategories { get; set; }
        /// <summary>With Production(s): also the activities of their parts (child productions) and of the productions they are part of.</summary>
        public bool IncludeParentChildProductions { get; set; }
        /// <summary>Only the activities linked to (sub-activities of) these.</summary>
        public IEnumerable<ts_DataActivity> ParentActivities { get; set; }
        /// <summary>The order of the list (start, then key, when none is given).</summary>
        public IEnumerable<Global.ActivitySorting> Sort { get; set; }

        /// <summary>A copy of the filter (lists are shared, not copied).</summary>
        public object Clone() => MemberwiseClone();

        private void ApplyProductions(ts_Query q)
        {
            var ids = (Productions ?? Enumerable.Empty<ts_DataProduction>()).Concat(Production == null ? Enumerable.Empty<ts_DataProduction>() : new[] { Production })
                .Select(n => n.ProductionId).Distinct().ToList();
            if (Production == null && Productions == null) return;
            if (ids.Count == 0) { q.Where("FALSE"); return; }
            var list = string.Join(", ", ids.Select(n => q.P(n)));
            if (!IncludeParentChildProductions) { q.Where($"{q.C("ProductionId")} IN ({list})"); return; }
            string F(string c) => q.C(c, "ProductionTimeFlows", "ProductionTimeFlow");
            var flows = q.T("ProductionTimeFlows", "ProductionTimeFlow");
            q.Where($"{q.C("ProductionId")} IN ({list}) OR {q.C("ProductionId")} IN (SELECT {F("ChildProductionId")} FROM {flows} WHERE {F("ProductionId")} IN ({list}))"
                + $" OR {q.C("ProductionId")} IN (SELECT {F("ProductionId")} FROM {flows} WHERE {F("ChildProductionId")} IN ({list}))");
        }

        private void ApplyMore(ts_Query q)
        {
            if (Persons != null)
            {
                var persons = Persons.Select(n => n.PersonId).Distinct().ToList();
                if (persons.Count == 0) q.Where("FALSE");
                else q.Where($"{q.C("ActivityId")} IN (SELECT {q.C("ActivityId", "Casts", "Cast")} FROM {q.T("Casts", "Cast")} WHERE {q.C("PersonId", "Casts", "Cast")} IN ({string.Join(", ", persons.Select(n => q.P(n)))}))");
            }
            if (BaseCategories is ts_DataActivityType_C.ts_BaseCategorys b && b != ts_DataActivityType_C.ts_BaseCategorys.Dispo)
                q.In("ActivityTypeId", ts_DataActivityType_C.GetTypeIds(b));
            if (ParentActivities != null) q.In("LinkedActivityId", ParentActivities.Select(n => n.ActivityId));
            if (Sort == null || !Sort.Any()) return;
            var order = Sort.Select(s => s switch
            {
                Global.ActivitySorting.Time => q.C("StartTime"),
                Global.ActivitySorting.ActsByActnoAsc => q.C("ActivityId"),
                Global.ActivitySorting.ActsByCategoryShortnameAsc => $"(SELECT t.{q.C("ShortName", "ActivityTypes", "ActivityType")} FROM {q.T("ActivityTypes", "ActivityType")} t WHERE t.{q.C("ActivityTypeId", "ActivityTypes", "ActivityType")} = {q.T(q.Table)}.{q.C("ActivityTypeId")})",
                _ => $"{q.C("StartTime")}, {q.C("ActivityId")}"
            });
            q.OrderBy = string.Join(", ", order.Append(q.C("ActivityId")).Distinct());
        }
    }
}
