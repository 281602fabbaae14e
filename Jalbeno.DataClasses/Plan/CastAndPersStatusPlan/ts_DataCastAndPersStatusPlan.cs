/*
 * Holds the settings of a cast and personal-status plan in a nested class derived from the
 * activity-based plan settings. A typed property reads and writes them through the inherited
 * PlanSettings. The overridden CreatePlanSettings reads the stored settings as the nested type
 * rather than the base type. The typed getter returns an object only when PlanSettings holds an
 * instance of the nested class.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan.CastAndPersStatusPlan
{
    /// <summary>A plan of casts and personal statuses (plan kind CastAllocationStatus).</summary>
    public class ts_DataCastAndPersStatusPlan : ts_DataActivityBasedPlanBase
    {
        /// <summary>
        /// Each filter and list property starts as an empty list, so code reading a new instance
        /// finds no entries rather than null.
        /// </summary>
        public class CastAndPersStatusPlanSettingsData : ActivityBasedPlanSettings
        {
            public bool WithCast { get; set; }
            public bool WithPersStatus { get; set; }
            public bool WithCanceledCast { get; set; }
            public bool WithCoverCast { get; set; }
            public bool OnlyCastWithTravel { get; set; }
            public bool OnlyProductionFilter { get; set; }
            public bool FilterPersstatusByProductions { get; set; }
            public bool PersStatusByProductionByPerformance { get; set; }
            public bool PreselectGenreFilter { get; set; }
            public bool UseActivityTimeFilter { get; set; }
            /// <summary>
            /// The time is nullable and has its own switch in UseActivityTimeFilter, so a time can
            /// be kept while that switch is off.
            /// </summary>
            public TimeSpan? ActivityTimeFilter { get; set; }
            public string GroupHeaderFormat { get; set; }
            /// <summary>What the rows are grouped by.</summary>
            public Jalbeno.Dispo.Cast.CastAndAbsendReportSettings.CastStatusGrouping Grouping { get; set; }
            public int? DepartmentFilter { get; set; }
            /// <summary>The saved filters (tree node names).</summary>
            public List<string> ActivityTypeFilter { get; set; } = new List<string>();
            public List<string> StageFilter { get; set; } = new List<string>();
            public List<string> GenreFilter { get; set; } = new List<string>();
            public List<string> RoletypeFilter { get; set; } = new List<string>();
            public List<string> RoleCategoryFilter { get; set; } = new List<string>();
            public List<string> CastStatusFilter { get; set; } = new List<string>();
            public List<string> ContactCategoryFilter { get; set; } = new List<string>();
            public List<string> ContractTypeFilter { get; set; } = new List<string>();
            public List<string> PersStatusTypeFilter { get; set; } = new List<string>();
            public List<string> PersAbsenceStatusList { get; set; } = new List<string>();
            public List<string> RoleOwnerFilter { get; set; } = new List<string>();
            public List<string> PersonOwnerFilter { get; set; } = new List<string>();
            /// <summary>Which filters the user is offered when the plan is generated.</summary>
            public bool ShowActivityTypeFilter { get; set; }
            public bool ShowStageFilter { get; set; }
            public bool ShowProductionAndGenreFilter { get; set; }
            public bool ShowRoletypeFilter { get; set; }
            public bool ShowRoleFilter { get; set; }
            public bool ShowRoleCategoryFilter { get; set; }
            public bool ShowCastStatusFilter { get; set; }
            public bool ShowPersStatusTypeFilter { get; set; }
            public bool ShowContactareaFilter { get; set; }
            public bool ShowDepartmentFilter { get; set; }
            public bool ShowPersonFilter { get; set; }
            public bool ShowContractTypeFilter { get; set; }
        }

        /// <summary>The plan's settings; they are also its plan settings.</summary>
        public CastAndPersStatusPlanSettingsData CastAndPersStatusPlanSettings
        {
            // The as cast yields null, not an exception, when PlanSettings is null or holds
            // another settings type.
            get => PlanSettings as CastAndPersStatusPlanSettingsData;
            // Writes straight through to PlanSettings; this class keeps no separate field for the
            // typed settings.
            set => PlanSettings = value;
        }

        /// <summary>
        /// Reads the stored settings as CastAndPersStatusPlanSettingsData instead of the base
        /// settings type and returns them as ActivityBasedPlanSettings.
        /// </summary>
        protected override ActivityBasedPlanSettings CreatePlanSettings() => ReadSettings<CastAndPersStatusPlanSettingsData>();
    }
}
