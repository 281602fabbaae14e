/*
 * Shifts activities by a number of days or weeks, and refuses to do so when the target period
 * already holds activities. Run first computes the shifted period and queries it with the
 * parameter's stage filter and optional status filter, including locked activities. Only when that
 * query is empty does it hand over to RescheduleActionBase.Run. The overrides
 * GetRescheduledActivities and SaveChanges are the hooks this class supplies to its base class:
 * the first rewrites each activity's Date, and the second saves through IActivityViewService
 * without automatic casting.
 */
namespace Jalbeno.Dispo.Activities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Jalbeno.Core;
    using Jalbeno.Core.Interfaces;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Security;
    using Jalbeno.Framework;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Extensions;
    using Jalbeno.Framework.Tools;

    /// <summary>
    /// Verschiebt Termine um eine Anzahl von Tagen oder Wochen. 
    /// Im Zielzeitraum dürfen noch keine Termine vorhanden sein.
    /// </summary>
    public class MoveDateRescheduleAction : RescheduleActionBase
    {
        public MoveDateRescheduleAction(
            IActivityViewService activityViewService,
            IUserService userService) : base(activityViewService, userService)
        {
        }

        public override string Caption
        {
            get
            {
                return Properties.Resources.MoveDateRescheduleAction_Caption;
            }
        }

        protected override IEnumerable<ts_DataActivity> GetRescheduledActivities(
            IEnumerable<ts_DataActivity> activities,
            RescheduleActivitiesParameter parameter)
        {
            // Runs lazily, so dates change only as the sequence is enumerated. The passed activity
            // objects themselves are modified and yielded.
            foreach (ts_DataActivity activity in activities)
            {
                activity.Date = GetDateByMovePeriod(
                    activity.Date,
                    parameter.MovePeriodType,
                    parameter.MovePeriods);

                yield return activity;
            }
        }

        private DateTime GetDateByMovePeriod(
            DateTime sourcedate,
            RescheduleActivitiesParameter.MovePeriodTypes movePeriodType,
            int movePeriods)
        {
            // Weeks are converted to days, so MovePeriods = -2 with Weeks gives AddDays(-14);
            // negative counts move backwards. Any other period type throws.
            switch (movePeriodType)
            {
                case RescheduleActivitiesParameter.MovePeriodTypes.Days:
                    return sourcedate.AddDays(movePeriods);
                case RescheduleActivitiesParameter.MovePeriodTypes.Weeks:
                    return sourcedate.AddDays(movePeriods * 7);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override OperationResult Run(
            IEnumerable<ts_DataActivity> activities,
            RescheduleActivitiesParameter parameter)
        {
            Zeitraum newPeriod = GetNewPeriod(parameter);

            // WithLocked is set so that locked activities in the target period also block the
            // move.
            var activityFilter = new ActivityFilter
            {
                Period = newPeriod,
                Stage = parameter.StageFilter,
                WithLocked = true
            };

            if (parameter.StatusFilter != null)
            {
                activityFilter.Status = new[] { parameter.StatusFilter };
            }

            var actually =
                new ts_DataActivity_C(ts_evt.aktConnection, activityFilter, null);

            // A single existing activity in the shifted period aborts the whole move with a failed
            // result that names the period.
            if (actually.Count > 0)
            {
                return OperationResult.Failed(
                    string.Format(Properties.Resources.MoveDateRescheduleAction_TargetPeriodHasAlreadyActivities, newPeriod));
            }

            return base.Run(activities, parameter);
        }

        /// <summary>
        /// Start and end move by the same amount; for example, a period from day 1 to day 7 moved
        /// by 3 Days becomes day 4 to day 10.
        /// </summary>
        private Zeitraum GetNewPeriod(RescheduleActivitiesParameter parameter)
        {
            DateTime start = GetDateByMovePeriod(
                parameter.Period.Start,
                parameter.MovePeriodType,
                parameter.MovePeriods);
            DateTime end = GetDateByMovePeriod(
                parameter.Period.End,
                parameter.MovePeriodType,
                parameter.MovePeriods);

            return new Zeitraum(start, end);
        }

        protected override void SaveChanges(IList<ts_DataActivity> rescheduledActivities)
        {
            // Saves the rescheduled activities with AutoCastOptions.NoAutoCast; the other flags
            // are passed as they stand.
            ActivityViewService.CheckAndAutoCastActivities(
                rescheduledActivities,
                true,
                null,
                AutoCastOptions.NoAutoCast,
                false,
                null,
                true);
        }

        public override RescheduleUiMode UiMode
        {
            get
            {
                return RescheduleUiMode.MovePeriod;
            }
        }
    }
}
