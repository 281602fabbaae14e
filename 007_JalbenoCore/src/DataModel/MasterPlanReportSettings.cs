/*
 * Exposes a day-based activity plan's report filters through several filter interfaces. Most saved
 * values read straight from the plan's DayBasedActivityPlanSettings, and the status and
 * activity-type name setters write back into them. Genre filtering is fixed off. The
 * change-history start date comes from the permissions service, or else from the plan's
 * point-in-time setting.
 */
using System;
using Jalbeno.Framework.Annotations;
using System.Collections.Generic;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using static Jalbeno.Framework.Tools.ts_DateTime;

namespace Jalbeno.Core.DataModel
{
    public class MasterPlanReportSettings
        : IProductionGenreFilter, IPlanExcecutionFilter, IActivityTypeFilter, IWithLockedFilter, IAlternativeFilter
        , IHighlightChangesFilter
    {
        private readonly ts_DataDayBasedActivityPlanBase m_plan;
        private readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;

        public MasterPlanReportSettings(ts_DataDayBasedActivityPlanBase plan, IPlanPermissionsSettingsService planPermissionsSettingsService)
        {
            // Plan and m_plan start as the same object. Plan can be reassigned later, while
            // members that read m_plan keep using the constructor's plan.
            Plan = plan;
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            m_plan = plan;
        }

        public Zeitraum Period { get; set; }

        public bool UseProductionFilter
        {
            get { return m_plan.DayBasedActivityPlanSettings.WithProductionFilter; }
        }

        /// <summary>
        /// Returns the same flag as UseProductionFilter, so the two always agree.
        /// </summary>
        public bool OnlyProductionFilter
        {
            get { return m_plan.DayBasedActivityPlanSettings.WithProductionFilter; }
        }

        /// <summary>
        /// Genre filtering is not offered: both genre flags are false. SavedGenreNames returns a
        /// new empty list on every read, so additions to it are lost.
        /// </summary>
        public bool OnlyGenreFilter
        {
            get { return false; }
        }

        public bool PreselectGenreFilter
        {
            get { return false; }
        }

        public List<string> SavedGenreNames
        {
            get { return new List<string>(); }
        }

        public ts_DataProductionSet ProductionSet { get; set; }
        public string GenreCaption { get; set; }
        public IEnumerable<ts_DataGenre> Genres { get; set; }
        [CanBeNull]
        public ts_DataProduction Production { get; set; }

        /// <summary>
        /// Assigning replaces the list stored in the plan settings itself.
        /// </summary>
        public List<string> SavedStatusNames
        {
            get { return m_plan.DayBasedActivityPlanSettings.StatusNames; }
            set { m_plan.DayBasedActivityPlanSettings.StatusNames = value; }
        }

        public IEnumerable<ts_DataActivityStatus> Status { get; set; }

        public bool SavedWithLocked
        {
            // Reads through Plan rather than m_plan, so it follows a reassigned Plan.
            get { return Plan.PlanSettings.WithLockedActivities; }
        }

        public bool WithLocked { get; set; }
        public ts_DataActivity CastComparisionActivity { get; set; }

        [CanBeNull]
        public IList<ts_DataPerson> Persons
        {
            // An alias for ComparisionPersons; both names read and write the same value.
            get { return ComparisionPersons; }
            set { ComparisionPersons = value; }
        }

        [CanBeNull]
        public IList<ts_DataPerson> ComparisionPersons { get; set; }

        public BasicCastSelection ComparisionCastSelection { get; set; }
        public IEnumerable<ts_DataVariant> Variants { get; set; }

        public ts_DataActivityBasedPlanBase Plan { get; set; }

        public List<string> SavedActivityTypes
            {
                get { return m_plan.DayBasedActivityPlanSettings.ActivityTypeNames; }
                set { m_plan.DayBasedActivityPlanSettings.ActivityTypeNames = value; }
            }

        /// <summary>
        /// Derived on each read from the stored activity type names; the setter discards its value.
        /// The caption and stage-rehearsal types below work the same way, so change
        /// SavedActivityTypes to affect all three.
        /// </summary>
        public IEnumerable<ts_DataActivityType> ActivityTypes
        {
            get
            {
                return TreeViewHelper.GetAuffTypesByNames(m_plan.DayBasedActivityPlanSettings.ActivityTypeNames);
            }
            set { }
        }

        public string ActivityTypesCaption
        {
            get
            {
                return TreeViewHelper.GetActivityTypesCaptions(m_plan.DayBasedActivityPlanSettings.ActivityTypeNames);
            }
            set { }
        }

        public IList<ts_DataActivityType> StageReheasalTypes
        {
            get
            {
                return TreeViewHelper.GetStageRehearsalActivityTypes(m_plan.DayBasedActivityPlanSettings.ActivityTypeNames);
            }
            set { }
        }

        public DateTime SavedChangesSince
        {
            get
            {
                // Asks the permissions service for the current user's earliest saved history date
                // for this plan.
                var savedChangesSince = m_planPermissionsSettingsService.GetEarliestHistorySinceDate(ts_evt.Security.User, Plan);
                // A missing value, or one equal to BaseDatePeriod.Start, counts as not saved and
                // falls back to the plan's own setting.
                if (savedChangesSince.HasValue && savedChangesSince != BaseDatePeriod.Start)
                {
                    return savedChangesSince.Value;
                }
                return CalculateChangeSinceDate(Plan);
            }
        }

        public DateTime? ChangesSince { get; set; }
        public IEnumerable<ts_DataSubscriptionType> Subscriptions { get; set; }
        public bool WithFreeSale { get; set; }

        /// <summary>
        /// Parses the plan's stored point-in-time string and resolves it against the current clock.
        /// Repeated reads can therefore return later dates as time passes.
        /// </summary>
        private static DateTime CalculateChangeSinceDate(ts_DataActivityBasedPlanBase plan)
        {
            var pitSetting = SavablePointInTime.GetPointInTime(plan.PlanSettings.ChangeHistoryPointInTimeString);
            return pitSetting.CalculateTargetDate(DateTime.Now);
        }
    }
}
