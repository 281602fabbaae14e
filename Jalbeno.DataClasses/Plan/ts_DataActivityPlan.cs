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
            /// <summary>The saved filters (tree node names).</summary>
            public List<string> ActivityCategories { get; set; } = new List<string>();
            public List<string> NotLinkedActivityCategories { get; set; } = new List<string>();
            public List<string> Stages { get; set; } = new List<string>();
            public List<string> Genres { get; set; } = new List<string>();
            public List<string> OwnerGroups { get; set; } = new List<string>();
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

        /// <summary>The subscription filter (tree node names).</summary>
        public List<string> Subscriptions { get => ActivitySettings.Subscriptions; set => ActivitySettings.Subscriptions = value; }

        /// <summary>The header line of each group (may hold converter placeholders).</summary>
        public string GroupingHeaderFormat { get => ActivitySettings.GroupingHeaderFormat; set => ActivitySettings.GroupingHeaderFormat = value; }
    }
}
