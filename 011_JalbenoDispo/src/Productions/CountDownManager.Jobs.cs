using System.Collections.Generic;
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

namespace Jalbeno.Dispo.Productions
{
    /// <content>
    /// The constructor, the template catalog of a production, the copies of templates and jobs, and the countdown
    /// activities and technical jobs of an activity.
    /// </content>
    public partial class CountDownManager
    {
        public CountDownManager(IMessageService messageService, IUserService userService)
        {
            m_messageService = messageService;
            m_userService = userService;
        }

        /// <summary>
        /// The templates of the activity's production and the countdown type: with forActivityType only those for the
        /// activity's type (or for any type). The table keeps no auto-create flag, so every template counts as
        /// created automatically and onlyAutoCreate narrows nothing.
        /// </summary>
        [NotNull]
        private IList<ts_DataCountDown> GetCountdowns([NotNull] ts_DataActivity activity, ts_DataCountDownType countDownType, bool onlyAutoCreate, bool forActivityType)
        {
            return GetCountDowns(activity.Production, countDownType, false)
                .Where(cd => !forActivityType || cd.ForActivityTypeId == null || cd.ForActivityTypeId == activity.ActivityTypeId)
                .ToList();
        }

        /// <inheritdoc />
        [NotNull]
        public IList<ts_DataCountDown> GetCountDowns(ts_DataProduction production, ts_DataCountDownType countDownType, bool addPerformanceRow)
        {
            return new ts_DataCountDown_C(ts_evt.aktConnection, production, null, countDownType, addPerformanceRow)
                .OrderBy(cd => cd.StartPoint)
                .ThenBy(cd => cd.StartPoint.In(tsCountdownStartPoint.VORSTELLUNGSSTART, tsCountdownStartPoint.VORSTELLUNGS_ABSCHLUSS) ? -cd.BeginnOffsetMinutes : cd.BeginnOffsetMinutes)
                .ThenBy(cd => cd.AuffTyp == null ? Resources.CountDownManager_Performance : cd.AuffTyp.Name)
                .ToList();
        }

        /// <inheritdoc />
        public OperationResult CopyJobs(ts_DataCountDown target, ts_DataCountDown source)
        {
            string failedReason = null;
            foreach (ts_DataRole job in source.Aufgaben)
            {
                // Like the performance jobs: a job the user may not edit is skipped, the rest are copied.
                if (!CurrentUserCanEditJob(job.OwnerGroup))
                {
                    failedReason = Resources.CountDownManager_CopyJobs_PermissionsDeniedMessage;
                    continue;
                }

                ts_DataRole copy = CreateCopy(job);
                copy.Production = target.Stueck;
                copy.CountDown = target;
                copy.Save();
            }

            return string.IsNullOrEmpty(failedReason) ? OperationResult.Succeeded() : OperationResult.Failed(failedReason);
        }

        /// <inheritdoc />
        public OperationResult<ts_DataCountDown> CreateCopy(ts_DataCountDown source)
        {
            // The performance row stands for the performance itself and has nothing to copy.
            if (source == null || source.IsPerformance)
            {
                return OperationResult.Failed<ts_DataCountDown>(Resources.CountDownManager_NoCountDownSelectedMessage);
            }

            ts_DataCountDown copy = CopyCountDown(source, source.Stueck, source.CountDownTypes);
            OperationResult jobs = CopyJobs(copy, source);

            return jobs.Success ? OperationResult.Succeeded(copy) : OperationResult.PartiallySucceeded(copy, jobs.Message);
        }

        /// <inheritdoc />
        public OperationResult<IList<ts_DataCountDown>> CopyCountdowns(ts_DataProduction sourceProduction, ts_DataCountDownType sourceCountDownType, ts_DataProduction targetProduction, ts_DataCountDownType targetCountDownType)
        {
            if (!CurrentUserCanWriteCountDowns())
            {
                return OperationResult.Failed<IList<ts_DataCountDown>>(Resources.CountDownManager_CopyCountdowns_PermissionsDeniedMessage);
            }

            IList<ts_DataCountDown> copies = new List<ts_DataCountDown>();
            string failedReason = null;
            foreach (ts_DataCountDown source in GetCountDowns(sourceProduction, sourceCountDownType, false))
            {
                ts_DataCountDown copy = CopyCountDown(source, targetProduction, targetCountDownType);
                OperationResult jobs = CopyJobs(copy, source);
                if (!jobs.Success)
                {
                    failedReason = jobs.Message;
                }

                copies.Add(copy);
            }

            return failedReason == null ? OperationResult.Succeeded(copies) : OperationResult.PartiallySucceeded(copies, failedReason);
        }

        /// <summary>
        /// Saves a copy of the template for the production and countdown type; the values the table doesn't keep are
        /// carried over in memory.
        /// </summary>
        private static ts_DataCountDown CopyCountDown(ts_DataCountDown source, ts_DataProduction production, ts_DataCountDownType countDownType)
        {
            ts_DataCountDown copy = ts_evt.DataCache.GetDataNew<ts_DataCountDown_C, ts_DataCountDown>();
            source.CopyValuesTo(copy);
            copy.Stueck = production;
            copy.CountDownTypes = countDownType;
            copy.BeginnOffsetMinutes = source.BeginnOffsetMinutes;
            copy.DurationMinutes = source.DurationMinutes;
            copy.ArtisticNote = source.ArtisticNote;
            copy.TechnicalNote = source.TechnicalNote;
            copy.LongNote = source.LongNote;
            copy.PrintStartTime = source.PrintStartTime;
            copy.PrintEndTime = source.PrintEndTime;
            copy.Save();

            return copy;
        }

        /// <inheritdoc />
        [NotNull]
        public ts_DataRole CreateCopy(ts_DataRole job)
        {
            ts_DataRole copy = ts_evt.DataCache.GetDataNew<ts_DataRole_C, ts_DataRole>();
            job.CopyValuesTo(copy);

            return copy;
        }

        /// <inheritdoc />
        [NotNull]
        public ts_DataRole CreateNewJob(ts_DataCountDown countDown)
        {
            ts_DataRole role = ts_evt.DataCache.GetDataNew<ts_DataRole_C, ts_DataRole>();

            role.Production = countDown.Stueck;
            role.CountDown = countDown;
            role.OwnerGroup = DefaultNewJobOwner;

            return role;
        }

        /// <inheritdoc />
        public bool CurrentUserCanWriteCountDown(ts_DataActivityType activityType)
        {
            return CurrentUserCanWriteCountDowns() && (activityType == null || activityType.HasCurrentUserWritePermission());
        }

        /// <summary>
        /// The production's active jobs of the jobs' module that belong to no countdown (of the owner, when given).
        /// </summary>
        public IEnumerable<ts_DataRole> GetTechnicalRolesTemplates(ts_DataActivity activity, ts_DataOwnerGroup owner = null)
        {
            return activity.Production.Roles
                .Where(t => t.OwnerGroup.Modul == ts_Module.Outdoor && t.CountDown == null && !t.IsInactive)
                .Where(t => owner == null || t.OwnerGroup.OwnerGroupId == owner.OwnerGroupId)
                .ToList();
        }

        /// <summary>
        /// Plans the templates' jobs for the activity (those not planned yet). The duty days name no job, so the jobs
        /// come from the templates whether duties are given or not; the owner narrows the templates.
        /// </summary>
        public bool AddTechnicalJobs(ts_DataActivity activity, IList<DutyDay> duties = null, ts_DataOwnerGroup owner = null)
        {
            HashSet<int> planned = new ts_DataTechnicalJob_C(ts_evt.aktConnection, activity).Select(j => j.RoleId).ToHashSet();
            bool result = true;
            foreach (ts_DataRole template in GetTechnicalRolesTemplates(activity, owner).Where(t => !planned.Contains(t.RoleId)))
            {
                if (!CurrentUserCanEditJob(template.OwnerGroup))
                {
                    result = false;
                    continue;
                }

                ts_DataTechnicalJob job = ts_evt.DataCache.GetDataNew<ts_DataTechnicalJob_C, ts_DataTechnicalJob>();
                job.ActivityId = activity.ActivityId;
                job.RoleId = template.RoleId;
                job.RoleTypeId = template.RoleTypeId;
                result &= job.Save();
            }

            return result;
        }

        /// <summary>
        /// The countdown activities of the activity's templates for its type and stage; unless forMocking they are
        /// added to the activity's countdowns (saving is left to the caller).
        /// </summary>
        [NotNull]
        public IList<ts_DataActivity> CreateCountdownActivities(ts_DataActivity activity, ts_DataCountDownType countDownType, bool onlyAutoCreate, bool forMocking)
        {
            IList<ts_DataCountDown> countDowns = GetCountdowns(activity, countDownType, onlyAutoCreate, true)
                .Where(countDown => countDown.RulePerformanceStageId == null || countDown.RulePerformanceStageId == activity.LocationId)
                .ToList();
            IList<ts_DataActivity> activities = CreateActivities(activity, countDowns);

            if (!forMocking)
            {
                foreach (ts_DataActivity countDownActivity in activities)
                {
                    activity.Countdowns.Add(countDownActivity);
                }
            }

            return activities;
        }

        /// <inheritdoc />
        [NotNull]
        public IList<ts_DataActivity> GetPossibleCountdownActivities(ts_DataActivity activity, ts_DataCountDownType countDownType, bool onlyAutoCreate)
        {
            return CreateCountdownActivities(activity, countDownType, onlyAutoCreate, true);
        }
    }
}
