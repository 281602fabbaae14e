/*
 * Carries the filter choices for an activity list report of one plan. Current selections live in
 * the owned ActivityFilter, and most properties simply forward to it. The Saved* members,
 * Subscriptions and the genre and production flags instead read or write the settings stored on
 * the plan through ActivityList. Plan must be set, through the constructor or the property, before
 * any plan-backed member is used, and members reached through ActivityList also need Plan to be a
 * ts_DataActivityPlan. SavedChangesSince combines a server lookup with a date derived from the
 * plan settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Core
{
    /// <summary>
    /// Implements several filter interfaces at once and backs all of them with the same
    /// ActivityFilter and Plan.
    /// </summary>
    public class ActivityListReportSettings : ISubscriptionFilter, IPlanExcecutionFilter, IActivityTypeFilter,
        IHighlightChangesFilter, IProductionGenreFilter, IStageFilter, IWithLockedFilter, IAlternativeFilter
    {
        /// <summary>
        /// Used only by SavedChangesSince, to ask for the earliest history date.
        /// </summary>
        private readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;

        /// <summary>
        /// Leaves Plan null, so it has to be assigned before any plan-backed member is read.
        /// </summary>
        public ActivityListReportSettings(IPlanPermissionsSettingsService planPermissionsSettingsService)
        {
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            ActivityFilter = new ActivityFilter();
        }

        /// <summary>
        /// Binds the plan up front so the plan-backed members work right away.
        /// </summary>
        public ActivityListReportSettings(IPlanPermissionsSettingsService planPermissionsSettingsService, ts_DataActivityBasedPlanBase plan)
        {
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            Plan = plan;
            ActivityFilter = new ActivityFilter();
        }

        /// <summary>
        /// Created in both constructors and never replaced, so forwarding members never see null.
        /// </summary>
        [NotNull]
        public ActivityFilter ActivityFilter { get; private set; }

        public string StageCaption { get; set; }

        /// <summary>
        /// get/set
        /// </summary>
        public ts_DataProductionSet ProductionSet
        {
            get
            {
                return ActivityFilter.ProductionSet;
            }
            set
            {
                ActivityFilter.ProductionSet = value;
            }
        }

        public string GenreCaption { get; set; }

        /// <summary>
        /// Always true for this report type.
        /// </summary>
        public bool UseProductionFilter => true;

        /// <summary>
        /// get/set
        /// </summary>
        public Zeitraum Period
        {
            get
            {
                return ActivityFilter.Period;
            }
            set
            {
                ActivityFilter.Period = value;
            }
        }

        /// <summary>
        /// Reads through ActivityList, so it throws a NullReferenceException when Plan is not a
        /// ts_DataActivityPlan.
        /// </summary>
        public bool OnlyProductionFilter => ActivityList.ActivitySettings.OnlyProductionFilter;

        public bool OnlyGenreFilter => false;

        /// <summary>
        /// Genre preselection follows the FilterByGenre flag stored with the plan.
        /// </summary>
        public bool PreselectGenreFilter => ActivityList.ActivitySettings.FilterByGenre;

        public List<string> SavedGenreNames => ActivityList.ActivitySettings.Genres;

        public IEnumerable<ts_DataGenre> Genres
        {
            get
            {
                return ActivityFilter.Genre;
            }
            set
            {
                ActivityFilter.Genre = value;
            }
        }

        public ts_DataProduction Production
        {
            // Reads the first entry of Productions, giving null when that collection is null or
            // empty, while the setter assigns the single Production on the filter.
            get
            {
                return ActivityFilter.Productions != null ? ActivityFilter.Productions.FirstOrDefault() : null;
            }
            set
            {
                ActivityFilter.Production = value;
            }
        }

        public ts_DataActivityBasedPlanBase Plan { get; set; }

        /// <summary>
        /// Null whenever Plan is null or of another plan type.
        /// </summary>
        public ts_DataActivityPlan ActivityList => Plan as ts_DataActivityPlan;

        /// <summary>
        /// Same storage as ChangesSince, which only forwards to it.
        /// </summary>
        public DateTime? ChangesSinceDate { get; set; }

        /// <summary>
        /// Gibt die Personen an, für welche die Aktivitäten/der Termin in der Liste angezeigt werden sollen. Jeder Termin der einer der angegebenen Personen zugewiesen ist wird angezeigt.
        /// </summary>
        [CanBeNull]
        public IList<ts_DataPerson> CheckPersons { get; set; }

        /// <summary>
        /// Subscription names stored on the plan, unlike Subs, which holds the current selection in
        /// the filter.
        /// </summary>
        public List<string> Subscriptions
        {
            get
            {
                return ActivityList.Subscriptions;
            }
            set
            {
                ActivityList.Subscriptions = value;
            }
        }

        public IEnumerable<ts_DataSubscriptionType> Subs
        {
            get
            {
                return ActivityFilter.Subscriptions;
            }
            set
            {
                ActivityFilter.Subscriptions = value;
            }
        }

        public bool WithFreeSale
        {
            get
            {
                return ActivityFilter.WithFreeSale;
            }
            set
            {
                ActivityFilter.WithFreeSale = value;
            }
        }

        /// <summary>
        /// Category names saved with the plan, while ActivityTypes holds the current selection in
        /// the filter.
        /// </summary>
        public List<string> SavedActivityTypes
        {
            get
            {
                return ActivityList.ActivitySettings.ActivityCategories;
            }
            set
            {
                ActivityList.ActivitySettings.ActivityCategories = value;
            }
        }

        public IEnumerable<ts_DataActivityType> ActivityTypes
        {
            get
            {
                return ActivityFilter.Categories;
            }
            set
            {
                ActivityFilter.Categories = value;
            }
        }

        /// <summary>
        /// get/set
        /// </summary>
        public string ActivityTypesCaption { get; set; }

        ///<summary>
        /// get/set
        /// </summary>
        public IList<ts_DataActivityType> StageReheasalTypes
        {
            get
            {
                return ActivityFilter.StageRehearsalTypes;
            }
            set
            {
                ActivityFilter.StageRehearsalTypes = value;
            }
        }

        /// <summary>
        /// get only
        /// </summary>
        public DateTime SavedChangesSince
        {
            get
            {
                // Server-side earliest history date for the current user and this plan.
                var changeSinceFromServer = m_planPermissionsSettingsService.GetEarliestHistorySinceDate(ts_evt.Security.User, Plan);
                // A missing date, or one equal to BaseDatePeriod.Start, is treated as unset and
                // replaced by a date derived from the plan settings, so Value below always has a
                // value.
                if (changeSinceFromServer == null || changeSinceFromServer == ts_DateTime.BaseDatePeriod.Start)
                {
                    changeSinceFromServer = CalculateChangeSinceDate(Plan);
                }
                return changeSinceFromServer.Value;
            }
        }

        public DateTime? ChangesSince
        {
            get
            {
                return ChangesSinceDate;
            }
            set
            {
                ChangesSinceDate = value;
            }
        }

        private static DateTime CalculateChangeSinceDate(ts_DataActivityBasedPlanBase plan)
        {
            // Parses the point in time saved in the plan settings and resolves it against the
            // current clock, so repeated reads can return different dates.
            var changeSince = SavablePointInTime.GetPointInTime(plan.PlanSettings.ChangeHistoryPointInTimeString);
            return changeSince.CalculateTargetDate(DateTime.Now);
        }

        /// <summary>
        /// Stage names saved with the plan, separate from the Stages selection held in the filter.
        /// </summary>
        public List<string> SavedStageName
        {
            get
            {
                return ActivityList.ActivitySettings.Stages;
            }
            set
            {
                ActivityList.ActivitySettings.Stages = value;
            }
        }

        public IEnumerable<ts_DataLocation> Stages
        {
            get
            {
                return ActivityFilter.Stages;
            }
            set
            {
                ActivityFilter.Stages = value;
            }
        }

        /// <summary>
        /// get only
        /// </summary>
        public bool SavedWithLocked
        {
            get
            {
                // Read from PlanSettings on the base plan type, so it works for any plan and not
                // only for activity plans.
                return Plan.PlanSettings.WithLockedActivities;
            }
        }

        /// <summary>
        /// get/set
        /// </summary>
        public bool WithLocked
        {
            get
            {
                return ActivityFilter.WithLocked;
            }
            set
            {
                ActivityFilter.WithLocked = value;
            }
        }

        /// <summary>
        /// Status names saved with the plan, kept apart from Status, the current selection.
        /// </summary>
        public List<string> SavedStatusNames
        {
            get
            {
                return ActivityList.ActivitySettings.StatusNames;
            }
            set
            {
                ActivityList.ActivitySettings.StatusNames = value;
            }
        }

        public IEnumerable<ts_DataActivityStatus> Status
        {
            get
            {
                return ActivityFilter.Status;
            }
            set
            {
                ActivityFilter.Status = value;
            }
        }

        public IEnumerable<ts_DataVariant> Variants
        {
            get
            {
                return ActivityFilter.Variants;
            }
            set
            {
                ActivityFilter.Variants = value;
            }
        }

        public BasicCastSelection ComparisionCastSelection { get; set; }
    }
}
