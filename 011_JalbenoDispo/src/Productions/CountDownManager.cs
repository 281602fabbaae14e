/*
 * Manages countdowns, which are templates that generate sub-activities placed at a minute offset
 * before or after a parent activity's start or end. It also checks the current user's rights,
 * deletes countdowns with their jobs, and copies jobs between productions. The right checks read
 * the current user's groups from ts_evt.Security. CreateNewActivity turns one countdown into a
 * child activity. CreateActivities and GetCountDownChanges both build on it: GetCountDownChanges
 * compares an activity's existing children with its countdown templates, marks children to
 * recalculate or keep, and appends children for templates not yet represented.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Productions
{
	/// <content>
	/// This partial class implements the functionality of the <see cref="ICountDownManager"/>.
	/// </content>
	public partial class CountDownManager : ICountDownManager
    {
        /// <summary>
        /// Used by DeleteCountDown to inform the user and to ask for confirmation before deleting.
        /// </summary>
        private readonly IMessageService m_messageService;
        /// <summary>
        /// Used by CreateActivities to drop generated activities the user may not write.
        /// </summary>
        private readonly IUserService m_userService;

        // ICountDownManager
        /// <summary>
        /// Returns the <see cref="ts_DataOwnerGroup"/>, which should be used for new jobs.
        /// </summary>
        public ts_DataOwnerGroup DefaultNewJobOwner => ts_DataOwnerGroup.VelmetraPersoFirstWriteRole;

        /// <summary>
        /// Determines, if the current user has jobplan-jobtypes-write rights.
        /// </summary>
        public bool CurrentUserCanWriteCountDowns()
        {
            // The catalog-level right is checked first, so a right of ReadOnly or lower returns
            // false without inspecting any group.
            if (ts_DataCountDown_C.GetRight() <= GroupRight.ReadOnly)
            {
                return false;
            }

            // Beyond the catalog right, at least one of the user's groups must grant Write on the
            // JobRights area.
            return ts_evt.Security.User.UserGroups.Any(n => n.HasWritePermission == GroupRight.Write
                                                            && n.PermissionArea == ts_DataPermission.ts_PermissionArea.JobRights);
        }

        /// <summary>
        /// Determines, if the current user has apply-countdown rights.
        /// </summary>
        public bool CurrentUserCanApplyCountDowns()
        {
            // Same group test as CurrentUserCanWriteCountDowns, but without the catalog-right
            // check, so a user can apply countdowns while having only read access to the catalog.
            return ts_evt.Security.User.UserGroups.Any(n => n.HasWritePermission == GroupRight.Write
                                                            && n.PermissionArea == ts_DataPermission.ts_PermissionArea.JobRights);
        }

        /// <summary>
        /// Determines, if the current user has job write rights at all.
        /// </summary>
        public bool CurrentUserCanEditJobs()
        {
            // A single group with Write on Jobs whose owner group belongs to the Outdoor module is
            // enough.
            return ts_evt.Security.User.UserGroups.Any(n => n.HasWritePermission == GroupRight.Write
                                                            && n.PermissionArea == ts_DataPermission.ts_PermissionArea.Jobs
                                                            && n.OwnerGroup.Modul == ts_Module.Outdoor);
        }

        /// <summary>
        /// Determines, if the current user may change jobs of the specified <see cref="ts_DataOwnerGroup"/>.
        /// </summary>
        public bool CurrentUserCanEditJob(ts_DataOwnerGroup jobOwner)
        {
            // Only the given owner group is checked, so any right other than Write yields false.
            return ts_evt.Security.User.RightInGroup(jobOwner, ts_DataPermission.ts_PermissionArea.Jobs) == GroupRight.Write;
        }

        /// <summary>
        /// Returns the catalog of <see cref="ts_DataCountDown"/>s.
        /// </summary>
        [NotNull]
        public IList<ts_DataCountDown> GetCountDowns(ts_DataActivityType activityType, ts_DataCountDownType countDownType, bool addPerformanceRow)
        {
            // Sorts by start point, then by offset. For the two "before" start points the offset
            // is negated, so offsets 60 and 30 sort as -60, -30 and appear chronologically. Ties
            // are broken by activity type name, with a null type (the performance row) sorted
            // under the performance resource text.
            return new ts_DataCountDown_C(ts_evt.aktConnection, null, activityType, countDownType, addPerformanceRow)
                .OrderBy(cd => cd.StartPoint)
                .ThenBy(cd => cd.StartPoint.In(tsCountdownStartPoint.VORSTELLUNGSSTART, tsCountdownStartPoint.VORSTELLUNGS_ABSCHLUSS) ? -cd.BeginnOffsetMinutes : cd.BeginnOffsetMinutes)
                .ThenBy(cd => cd.AuffTyp == null ? Resources.CountDownManager_Performance : cd.AuffTyp.Name)
                .ToList();
        }

        /// <summary>
        /// Returns a boolean, indicating, if the specified <see cref="ts_DataCountDown"/> was deleted successfully.
        /// </summary>
        public bool DeleteCountDown(ts_DataCountDown cd)
        {
            // The performance countdown is never deleted; the user is told why and false is
            // returned.
            if (cd.IsPerformance)
            {
                m_messageService.ShowInformation(Resources.CountDownManager_NotAbleToDeletePerformanceCountDown);

                return false;
            }

            bool deleteChildren;

            // The dialog appears only when the countdown has jobs; with none, deletion proceeds
            // without asking.
            if (cd.Aufgaben.Count > 0)
            {
                string questionString = Resources.CountDownManager_DeleteCountDownQuestionStart;
                string castMessage = string.Empty;

                // Total casts across all jobs; for example, two jobs with 3 and 1 casts give 4.
                int castCount = cd.Aufgaben.Sum(a => a.Casts.Count);

                if (castCount > 0)
                {
                    // The cast text fills the second placeholder of the question; without casts
                    // that placeholder receives an empty string.
                    castMessage = string.Format(Resources.CountDownManager_DeleteCountDownQuestionCastPart, castCount);

                    // When casts would be lost, the user must confirm with the confirmation word
                    // instead of answering a plain yes/no warning.
                    deleteChildren = m_messageService.AskConfirmationQuestion(string.Format(questionString, cd.Aufgaben.Count, castMessage), Resources.DeleteConfirmationWord);
                }
                else
                {
                    deleteChildren = m_messageService.AskYesNoWarning(string.Format(questionString, cd.Aufgaben.Count, castMessage)) == MessageServiceResult.Yes;
                }
            }
            else
            {
                deleteChildren = true;
            }

            if (deleteChildren)
            {
                // Jobs and countdown-role links are deleted before the countdown itself, and only
                // the countdown's own Delete result is returned.
                foreach (ts_DataRole role in cd.Aufgaben)
                {
                    role.Delete();
                }

                foreach (ts_DataCountDownRoles countDownRole in cd.CountDownRoles)
                {
                    countDownRole.Delete();
                }

                return cd.Delete();
            }

            // A declined confirmation leaves everything untouched.
            return false;
        }

        /// <summary>
        /// Create a list of activities for all valid backtiming countdowns defined in <paramref name="countDowns"/> for an <paramref name="activity"/>.
        /// </summary>
        [NotNull]
        private IList<ts_DataActivity> CreateActivities([NotNull] ts_DataActivity activity, [NotNull] IList<ts_DataCountDown> countDowns)
        {
            // Capacity is preset to the countdown count; the result can be shorter because
            // non-writable activities are dropped.
            IList<ts_DataActivity> countDownActivities = new List<ts_DataActivity>(countDowns.Count);

            foreach (ts_DataCountDown countDown in countDowns)
            {
                ts_DataActivity countDownActivity = CreateNewActivity(activity, countDown);

                // Activities the user service reports as not writable are skipped silently, with
                // no message.
                if (m_userService.IsActivityWritable(countDownActivity))
                {
                    countDownActivities.Add(countDownActivity);
                }
            }

            return countDownActivities;
        }

        /// <summary>
        /// Create a new activity from a <paramref name="countDown"/> and copies the respective values from the <paramref name="activity"/>.
        /// </summary>
        [NotNull]
        public ts_DataActivity CreateNewActivity([NotNull] ts_DataActivity activity, [NotNull] ts_DataCountDown countDown)
        {
            ts_DataActivity countDownActivity = ts_evt.DataCache.GetDataNew<ts_DataActivity_C, ts_DataActivity>();

            int beginOffset = countDown.BeginnOffsetMinutes;
            // Worked example with a start of 20:00, an end of 22:30 and an offset of 30:
            // VORSTELLUNGSSTART gives 19:30, NACH_BEGINN gives 20:30, ABSCHLUSS gives 22:00 and
            // NACH_ENDE gives 23:00.
            switch (countDown.StartPoint)
            {
                case tsCountdownStartPoint.VORSTELLUNGSSTART:
                    countDownActivity.StartTime = activity.StartTime.AddMinutes(-beginOffset);
                    // The date is derived from the parent's date plus start time shifted by the
                    // offset, so a performance at 00:15 with offset 30 yields a child on the
                    // previous day.
                    countDownActivity.Date = activity.Date.AddTime(activity.StartTime).AddMinutes(-beginOffset).Date;

                    break;
                case tsCountdownStartPoint.VORSTELLUNGSSTART_NACH_BEGINN:
                    countDownActivity.StartTime = activity.StartTime.AddMinutes(beginOffset);
                    countDownActivity.Date = activity.Date.AddTime(activity.StartTime).AddMinutes(beginOffset).Date;

                    break;
                case tsCountdownStartPoint.VORSTELLUNGS_ABSCHLUSS:
                    // End-based cases take the date straight from activity.End shifted by the
                    // offset, so crossing midnight also changes the date here.
                    countDownActivity.StartTime = activity.End.AddMinutes(-beginOffset);
                    countDownActivity.Date = activity.End.AddMinutes(-beginOffset).Date;

                    break;
                case tsCountdownStartPoint.VORSTELLUNGS_ABSCHLUSS_NACH_ENDE:
                    countDownActivity.StartTime = activity.End.AddMinutes(beginOffset);
                    countDownActivity.Date = activity.End.AddMinutes(beginOffset).Date;

                    break;
                default:
                    // Any other start point value throws.
                    throw new ArgumentOutOfRangeException();
            }

            countDownActivity.CreatedByCountDown = countDown;
            // End follows from the countdown duration; a start of 19:30 with 45 minutes ends at
            // 20:15.
            countDownActivity.EndTime = countDownActivity.StartTime.AddMinutes(countDown.DurationMinutes);
            // The link to the parent uses its ActivityId, and GetCountDownChanges later relies on
            // CreatedByCountDown to match children to templates.
            countDownActivity.ParentActivityId = activity.ActivityId;
            countDownActivity.ActivityType = countDown.AuffTyp;
            countDownActivity.Production = activity.Production;

            // Konfigurationsabhängige Vorbelegungen
            countDownActivity.ArtisticNote = countDown.ArtisticNote;
            countDownActivity.TechnicalNote = countDown.TechnicalNote;
            // Artistic and technical notes are always copied, but the long note overwrites only
            // when the countdown supplies non-empty text.
            if (!string.IsNullOrEmpty(countDown.LongNote))
            {
                countDownActivity.LongNote = countDown.LongNote;
            }
            // A print time left null on the countdown falls back to the activity type's default.
            countDownActivity.PrintEndTime = countDown.PrintEndTime ?? countDown.AuffTyp.DefaultPrintEndTime;
            countDownActivity.PrintStartTime = countDown.PrintStartTime ?? countDown.AuffTyp.DefaultPrintStartTime;

            // The countdown's own location wins, unless the parent sits on a tour performance
            // stage whose location differs from the countdown's performance-stage rule; then the
            // child inherits the parent's stage.
            if (countDown.Location != null && (!activity.Stage.IsTourPerformanceStage || countDown.RulePerformanceStageId == activity.LocationId))
            {
                countDownActivity.Stage = countDown.Location;  // prevent touring auff stages for nested activities
            }
            else
            {
                countDownActivity.Stage = activity.Stage;
            }

            // Status and variant are inherited, so the child appears in the same status and
            // variant as its parent.
            countDownActivity.ActivityStatus = activity.ActivityStatus;
            countDownActivity.Variant = activity.Variant;

            return countDownActivity;
        }


        /// <summary>
        /// Creates a job attached to the daily-task production and owned by DefaultNewJobOwner.
        /// </summary>
        [NotNull]
        public ts_DataRole CreateNewDailyJob()
        {
            ts_DataRole role = ts_evt.DataCache.GetDataNew<ts_DataRole_C, ts_DataRole>();

            role.Production = ts_DataProduction_C.GetDailyTaskProduction();
            role.OwnerGroup = DefaultNewJobOwner;

            return role;
        }

        /// <summary>
        /// Creates and returns an empty <see cref="ts_DataCountDown"/>.
        /// </summary>
        [NotNull]
        public ts_DataCountDown CreateNewCountDown([NotNull] ts_DataProduction production, [NotNull] ts_DataCountDownType countDownType, ts_DataActivityType activityType)
        {
            // The countdown is filled with production, type and activity type only; all other
            // values stay at their defaults.
            ts_DataCountDown countDown = ts_evt.DataCache.GetDataNew<ts_DataCountDown_C, ts_DataCountDown>();

            countDown.Stueck = production;
            countDown.CountDownTypes = countDownType;
            countDown.ForActivityType = activityType;

            return countDown;
        }

        /// <summary>
        /// Copy all showtime jobs of production <paramref name="sourceProduction"/> to the <paramref name="targetProduction"/>.
        /// </summary>
        public OperationResult CopyPerformanceJobs([NotNull] ts_DataProduction sourceProduction, ts_DataProduction targetProduction)
        {
            // A failure does not stop the loop; remaining jobs are still copied and the reason is
            // reported at the end.
            string failedReason = null;
            // Only active Outdoor-module jobs that were not generated by a countdown are copied.
            foreach (ts_DataRole job in sourceProduction.Roles
                .Where(t => t.OwnerGroup.Modul == ts_Module.Outdoor && t.CountDown == null && !t.IsInactive))
            {
                // Jobs in owner groups the user cannot write are skipped.
                if (!CurrentUserCanEditJob(job.OwnerGroup))
                {
                    failedReason = Resources.CountDownManager_CopyJobs_PermissionsDeniedMessage;
                    continue;
                }

                // The copy is moved to the target production and added to its role list.
                ts_DataRole copyRole = CreateCopy(job);
                copyRole.Production = targetProduction;
                targetProduction.Roles.Add(copyRole);
            }

            // Failed is returned if any job was skipped, even though the other copies already sit
            // in the target production.
            if (!string.IsNullOrEmpty(failedReason))
            {
                return OperationResult.Failed(failedReason);
            }

            return OperationResult.Succeeded();
        }

        /// <summary>
        /// Gets distinct list of <see cref="ICountDownChange"/> from the specified activity.
        /// </summary>
        [NotNull]
        public IList<ICountDownChange> GetCountDownChanges([NotNull] ts_DataActivity activity)
        {
            // only new activities with no countdown can be skipped for this call
            // EVAP shoudn't be evaluated as activity type change in this case
            if (activity.IsNew && activity.ActivityType.UsedCountDownType == null)
            {
                // An empty list means no child activity is recalculated, removed or added.
                return new List<ICountDownChange>(0);
            }

            IList<ICountDownChange> countChanges = new List<ICountDownChange>();

            // When set, the templates of the new countdown type are loaded at the end to add
            // children that are still missing.
            bool evalActivityType = false;

            // these cases result in a complete recalculation of the countdown children
            if (activity.ActivityChanges.HasFlag(ActivityChanges.TimeChange) ||
                activity.ActivityChanges.HasFlag(ActivityChanges.ActivityTypeChange) && !activity.ActivityType.IsPerformance && activity.ActivityType.UsedCountDownType == null)
            {
                // build changes for each existing child object (which have to be realculated)
                countChanges.AddRange(activity.Countdowns.Select(n => new CountDownChange(n, true)).ToList());
                // Because && binds tighter than ||, the branch covers a time change, or a type
                // change to a non-performance type without a countdown type. In the latter case
                // this flag stays false, so new templates are only added after a time change.
                evalActivityType = activity.ActivityType.UsedCountDownType != null;
            }
            else if (activity.IsNew ||
                     activity.ActivityChanges.HasFlag(ActivityChanges.ActivityTypeChange) && activity.ActivityType.UsedCountDownType != activity.OriginalActivityType.UsedCountDownType)
            {
                // Without a countdown type, children created by a countdown are flagged while
                // manually added children are kept.
                if (activity.ActivityType.UsedCountDownType == null)
                {
                    countChanges.AddRange(activity.Countdowns.Select(n => new CountDownChange(n, n.CreatedByCountDownId.HasValue)));
                }
                else
                {
                    // For example, with children from templates 5 and 7 and a new type matching
                    // templates 7 and 9, the child of template 5 is flagged, the child of 7 is
                    // kept, and 9 is added in the final block.
                    HashSet<int> matchingCountdowns = GetCountdowns(activity, activity.ActivityType.UsedCountDownType, false, false)
                        .Select(n => n.CountDownId)
                        .ToHashSet();

                    countChanges.AddRange(activity.Countdowns.Select(n => new CountDownChange(n, n.CreatedByCountDownId.HasValue && !matchingCountdowns.Contains(n.CreatedByCountDownId.Value))));
                    evalActivityType = true;
                }
            }
            else
            {
                // complete children list can keep untouched, so change subactivity packing flag only
                countChanges.AddRange(activity.Countdowns.Select(n => new CountDownChange(n)));
            }

            // Templates already represented by a child are skipped, as are those whose
            // performance-stage rule names another location.
            if (evalActivityType)
            {
                // load complete countdown list, this may cause query of countdowns for the act type which
                // weren't set yet (e.g. if the same satus was chosen in a second try)
                countChanges.AddRange(
                    GetCountdowns(activity, activity.ActivityType.UsedCountDownType, true, true)
                        .Where(countDown => countChanges.All(existing => existing.CountDownActivity.CreatedByCountDownId != countDown.CountDownId)
                                             // test for production scenario, to add refering showtime countdowns depending on location
                                             && (countDown.RulePerformanceStageId == null || countDown.RulePerformanceStageId == activity.LocationId))
                        .Select(countDown => CreateNewActivity(activity, countDown))
                        .Select(subActivity => new CountDownChange(subActivity)));
            }

            // The list may mix recalculated, kept and new children, each wrapped in a
            // CountDownChange.
            return countChanges;
        }
	}
}
