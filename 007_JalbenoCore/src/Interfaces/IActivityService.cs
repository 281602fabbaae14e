/*
 * Declares the activity service. It creates activities from nothing, from a copy, from a date and
 * stage, or from INewActivityInformation. It checks activities before save or delete, saves and
 * deletes them with OperationResult outcomes, casts roles, and connects or swaps two activities.
 * Check methods either write into a caller-supplied CheckObject<ts_DataActivity> or return lists
 * of CheckObject instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Interfaces
{
    public interface IActivityService
    {
        /// <summary>
        /// noCheckCastList may be null. The trailing parameters have defaults: room collision
        /// detection is enabled, no sub-activities are added, and the cast is not checked always.
        /// </summary>
        void CheckActivity([NotNull] ts_DataActivity activity, CheckObject<ts_DataActivity> check, [CanBeNull] HashSet<ts_DataCast> noCheckCastList, bool disableRoomCollisionDetection = false, IList<ts_DataActivity> subActivitiesToCheck = null, bool checkCastAlways = false);

        /// <summary>
        /// This overload and the date-and-stage overload may return null. The parameterless and
        /// INewActivityInformation overloads carry no null annotation.
        /// </summary>
        [CanBeNull]
        ts_DataActivity GetNewActivity([NotNull] ts_DataActivity copyFrom, bool copyCast);

        ts_DataActivity GetNewActivity();

        ts_DataActivity CopyActivity(ts_DataActivity source);

        [CanBeNull]
        ts_DataActivity GetNewActivity(DateTime date, [CanBeNull]ts_DataLocation defaultStage);

        ts_DataActivity GetNewActivity(INewActivityInformation informations);

        FontStyle GetStatusStyle(ts_DataActivityStatus status);

        FontStyle GetFontStyle(ts_DataActivityStatus status, bool isPublic);

        [CanBeNull]
        ts_DataActivity GetActivity(int activityId);

        /// <summary>
        /// Always returns a non-null OperationResult. SaveActivity instead returns
        /// OperationResult&lt;ActivityChanges&gt;, which carries the changes.
        /// </summary>
        [NotNull]
        OperationResult DeleteActivity([NotNull] ts_DataActivity activity);

        OperationResult<ActivityChanges> SaveActivity([NotNull] ts_DataActivity activity);

        bool ChangeSubActivities(ts_DataActivity activity, IList<ts_DataActivity> subActivities);

        /// <summary>
        /// Both overloads return non-null lists with one CheckObject per activity checked.
        /// </summary>
        [NotNull]
        IList<CheckObject<ts_DataActivity>> CheckForDelete([NotNull] IEnumerable<ts_DataActivity> activities);

        [NotNull]
        IList<CheckObject<ts_DataActivity>> CheckForDelete([NotNull] ts_DataActivity activity);

        /// <summary>
        /// replaceCast chooses between replacing the existing cast and adding to it. The returned
        /// list holds ts_DataCast entries.
        /// </summary>
        IList<ts_DataCast> CastRoles([NotNull] ts_DataActivity activity, [NotNull] IEnumerable<ts_DataRole> roles, bool replaceCast);

        void ApplyProductionDefaultJourneyTimetable(ts_DataActivity activity, bool force = false);

        List<CheckObject<ts_DataCast>> GetCast2Delete(ts_DataActivity activity);

        /// <summary>
        /// additionalCast2Ignore is optional and nullable. The HashSet result has the same type as
        /// CheckActivity's noCheckCastList parameter.
        /// </summary>
        HashSet<ts_DataCast> GetCast2Ignore([NotNull] ts_DataActivity activity, [CanBeNull] IEnumerable<ts_DataCast> additionalCast2Ignore = null);

        /// <summary>
        /// Takes the List&lt;CheckObject&lt;ts_DataCast&gt;&gt; shape that GetCast2Delete returns,
        /// together with the activity check to merge into.
        /// </summary>
        void AddAndMergeDeletedCast(CheckObject<ts_DataActivity> check, List<CheckObject<ts_DataCast>> deleteCastChecks);

        [NotNull]
        CheckObject<ts_DataActivity> GetActivityCheckObject([NotNull] ts_DataActivity activity);

        /// <summary>
        /// Both activities may be null, and CanSwapActivities takes the same pair. These are the
        /// guards for SwapActivities, which returns nothing.
        /// </summary>
        bool CanConnectActivities([CanBeNull] ts_DataActivity sourceActivity, [CanBeNull] ts_DataActivity targetActivity);

        bool CanSwapActivities([CanBeNull] ts_DataActivity sourceActivity, [CanBeNull] ts_DataActivity targetActivity);

        void SwapActivities(ts_DataActivity sourceActivity, ts_DataActivity targetActivity);

        IList<ts_DataProduction> GetPossibleProductions(ts_DataSeason season, [CanBeNull] IList<ts_DataOwnerGroup> groups, bool filterButtonChecked);

        /// <summary>
        /// Activities on the same day are passed in by the caller. Results go into the non-null
        /// check object, and subActivitiesToCheck may be null.
        /// </summary>
        void CheckActivityOverlapping([NotNull] ts_DataActivity activity,
            [CanBeNull] IList<ts_DataActivity> subActivitiesToCheck,
            IEnumerable<ts_DataActivity> activitiesAtTheSameDay, [NotNull] CheckObject<ts_DataActivity> check);
    }
}
