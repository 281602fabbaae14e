using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>An activity list.</summary>
    public class ts_DataActivityPlan : ts_DataActivityBasedPlanBase
    {
        public class ActivityPlanSettings : ActivityBasedPlanSettings
        {
            /// <summary>The plan is made for one production only.</summary>
            public bool OnlyProductionFilter { get; set; }
            public ActivityGrouping Grouping { get; set; }
            public string GroupingHeaderFormat { get; set; }
            public bool HideDoubleDateEntry { get; set; }
            /// <summary>Only rehearsals before the first performance (performances all the same).</summary>
            public bool NoRehearsalsAfterFirstPerformance { get; set; }
            /// <summary>The column header above each table, not only the first.</summary>
            public bool ColHeaderOnEachTable { get; set; }
            /// <summary>One table per group (subscription, ...) instead of group rows in one table.</summary>
            public bool GroupTables { get; set; }
            /// <summary>Rehearsals in groups by their type's premiere order, ahead of the public activities.</summary>
            public bool DivideRehearsalActivityTypes { get; set; }
            /// <summary>A sum row (count of performances) below each table or group.</summary>
            public bool WithSums { get; set; }
            /// <summary>Groups without activities printed too.</summary>
            public bool EmptyGroups { get; set; }
            /// <summary>The order of the activities (start, then key, when empty).</summary>
            public List<Global.ActivitySorting> Sorting { get; set; } = new List<Global.ActivitySorting>();
            /// <summary>The saved filters (tree node names).</summary>
            public List<string> ActivityCategories { get; set; } = new List<string>();
            public List<string> NotLinkedActivityCategories { get; set; } = new List<string>();
            public List<string> Stages { get; set; } = new List<string>();
            public List<string> Genres { get; set; } = new List<string>();
            public bool FilterByGenre { get; set; }
            /// <summary>Which filters the user is offered when the plan is generated.</summary>
            public bool ShowActivityCategorieFilter { get; set; }
            public bool ShowProductionGenreFilter { get; set; }
            public bool ShowStageFilter { get; set; }
            public bool ShowSubscriptionFilter { get; set; }
            public bool ShowVariantFilter { get; set; }
        }

        /// <summary>The list's settings; they are also its plan settings.</summary>
        public ActivityPlanSettings ActivitySettings
        {
            get => PlanSettings as ActivityPlanSettings;
            set => PlanSettings = value;
        }

        protected override ActivityBasedPlanSettings CreatePlanSettings() => ReadSettings<ActivityPlanSettings>();

        public bool OnlyProductionFilter { get => ActivitySettings.OnlyProductionFilter; set => ActivitySettings.OnlyProductionFilter = value; }
        public bool NoRehearsalsAfterFirstPerformance { get => ActivitySettings.NoRehearsalsAfterFirstPerformance; set => ActivitySettings.NoRehearsalsAfterFirstPerformance = value; }
        public bool ColHeaderOnEachTable { get => ActivitySettings.ColHeaderOnEachTable; set => ActivitySettings.ColHeaderOnEachTable = value; }
        public ActivityGrouping Grouping { get => ActivitySettings.Grouping; set => ActivitySettings.Grouping = value; }
        public bool GroupTables { get => ActivitySettings.GroupTables; set => ActivitySettings.GroupTables = value; }
        public bool DivideRehearsalActivityTypes { get => ActivitySettings.DivideRehearsalActivityTypes; set => ActivitySettings.DivideRehearsalActivityTypes = value; }
        public bool WithSums { get => ActivitySettings.WithSums; set => ActivitySettings.WithSums = value; }
        public bool HideDoubleDateEntry { get => ActivitySettings.HideDoubleDateEntry; set => ActivitySettings.HideDoubleDateEntry = value; }
        public bool EmptyGroups { get => ActivitySettings.EmptyGroups; set => ActivitySettings.EmptyGroups = value; }

        /// <summary>The subscription filter (tree node names).</summary>
        public List<string> Subscriptions { get => ActivitySettings.Subscriptions; set => ActivitySettings.Subscriptions = value; }

        /// <summary>The header line of each group (may hold converter placeholders).</summary>
        public string GroupingHeaderFormat { get => ActivitySettings.GroupingHeaderFormat; set => ActivitySettings.GroupingHeaderFormat = value; }
    }
}
