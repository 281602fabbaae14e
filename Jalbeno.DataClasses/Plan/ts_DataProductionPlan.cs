using System.Collections.Generic;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Tools.Reporting;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A production plan: one row a production with its activities of the chosen types in the period.</summary>
    public class ts_DataProductionPlan : ts_DataActivityBasedPlanBase
    {
        public class ProductionPlanSettings : ActivityBasedPlanSettings
        {
            /// <summary>The activity types counted (performances, premiere rehearsals, ...).</summary>
            public List<ActivityTypeCategory> ActivityTypeCategories { get; set; } = new List<ActivityTypeCategory>();
            public ProductionPlanSorting Sorting { get; set; }
            public ProductionPlanGrouping Grouping { get; set; }
            /// <summary>No sum table under the plan.</summary>
            public bool HideSums { get; set; }
            /// <summary>Also inactive (old) productions.</summary>
            public bool WithOld { get; set; }
            /// <summary>Productions of the seasons of the period instead of those with activities of the types in it.</summary>
            public bool FilterBySeasons { get; set; }
            /// <summary>The saved filters (tree node names).</summary>
            public List<string> Stages { get; set; } = new List<string>();
            public List<string> Genres { get; set; } = new List<string>();
            public List<string> ActivityStatusNames { get; set; } = new List<string>();
            public List<string> ActivityVariantNames { get; set; } = new List<string>();
            /// <summary>Which filters the user is offered when the plan is generated, and whether the production filter starts active.</summary>
            public bool ShowProductionFilter { get; set; }
            public bool ShowGenreFilter { get; set; }
            public bool ShowStageFilter { get; set; }
            public bool ShowVariantFilter { get; set; }
            public bool DefaultProductionFilter { get; set; }
        }

        /// <summary>The plan's settings; they are also its plan settings.</summary>
        public ProductionPlanSettings ProductionSettings
        {
            get => PlanSettings as ProductionPlanSettings;
            set => PlanSettings = value;
        }

        protected override ActivityBasedPlanSettings CreatePlanSettings() => ReadSettings<ProductionPlanSettings>();

        public List<ActivityTypeCategory> ActivityTypeCategories { get => ProductionSettings.ActivityTypeCategories; set => ProductionSettings.ActivityTypeCategories = value; }
        public ProductionPlanSorting Sorting { get => ProductionSettings.Sorting; set => ProductionSettings.Sorting = value; }
        public ProductionPlanGrouping Grouping { get => ProductionSettings.Grouping; set => ProductionSettings.Grouping = value; }
        public bool HideSums { get => ProductionSettings.HideSums; set => ProductionSettings.HideSums = value; }
        public bool WithOld { get => ProductionSettings.WithOld; set => ProductionSettings.WithOld = value; }
        public bool FilterBySeasons { get => ProductionSettings.FilterBySeasons; set => ProductionSettings.FilterBySeasons = value; }
        public List<string> Stages { get => ProductionSettings.Stages; set => ProductionSettings.Stages = value; }
        public List<string> Genres { get => ProductionSettings.Genres; set => ProductionSettings.Genres = value; }
        public List<string> OwnerGroups { get => ProductionSettings.OwnerGroups; set => ProductionSettings.OwnerGroups = value; }
        public List<string> ActivityStatusNames { get => ProductionSettings.ActivityStatusNames; set => ProductionSettings.ActivityStatusNames = value; }
        public List<string> ActivityVariantNames { get => ProductionSettings.ActivityVariantNames; set => ProductionSettings.ActivityVariantNames = value; }
        public bool ShowProductionFilter { get => ProductionSettings.ShowProductionFilter; set => ProductionSettings.ShowProductionFilter = value; }
        public bool ShowGenreFilter { get => ProductionSettings.ShowGenreFilter; set => ProductionSettings.ShowGenreFilter = value; }
        public bool ShowStageFilter { get => ProductionSettings.ShowStageFilter; set => ProductionSettings.ShowStageFilter = value; }
        public bool ShowVariantFilter { get => ProductionSettings.ShowVariantFilter; set => ProductionSettings.ShowVariantFilter = value; }
        public bool DefaultProductionFilter { get => ProductionSettings.DefaultProductionFilter; set => ProductionSettings.DefaultProductionFilter = value; }
    }
}
