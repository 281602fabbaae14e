/*
 * Declares the activity operations a user interface needs: detail dialogs, saving, history and
 * subscription dialogs, showing an activity in a calendar layout, deletion, countdown creation and
 * automatic casting. Several calls return OperationResult<ActivityChanges>, so one value carries
 * both the outcome and the resulting changes. Dialog methods return the Windows Forms
 * DialogResult. The underlying IActivityService is exposed as a property.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Layout;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core {
	public interface IActivityViewService {
		/// <summary>
		/// The outcome comes back as a non-null OperationResult&lt;ActivityChanges&gt;; department
		/// and newActivityInformation may be null, and the remaining parameters are optional.
		/// </summary>
		[NotNull]
		OperationResult<ActivityChanges> ShowActivityDetailsDialog(
			[NotNull] ts_DataActivity activity,
			[CanBeNull] ts_DataDepartment department, [CanBeNull] INewActivityInformation newActivityInformation, bool topMost = false, [CanBeNull] string pageKeyContains = null,
			IEnumerable<ts_DataOwnerGroup> possibleProductionGroups = null);

		/// <summary>
		/// Unlike the dialog form, results reach the caller through afterAddOrChangea, which
		/// receives the activity and its ActivityChanges; the return value is typed only as object.
		/// </summary>
		object ShowActivityDetails(
			[NotNull] ts_DataActivity activity,
			[CanBeNull] ts_DataDepartment department, [CanBeNull] INewActivityInformation newActivityInformation,
			Action<ts_DataActivity, ActivityChanges> afterAddOrChangea, bool topMost = false,
			string pageKeyContains = null,
			IEnumerable<ts_DataOwnerGroup> possibleProductionGroups = null);

		/// <summary>
		/// departmentData may be null; the result is never null and carries the ActivityChanges of
		/// the save.
		/// </summary>
		[NotNull]
		OperationResult<ActivityChanges> Save(
			[NotNull] ts_DataActivity activity, [CanBeNull] ActivityDepartmentInformation departmentData);

		IActivityService ActivityService { get; }
		void ShowActivityInCalendarView(ts_DataActivity activity, ts_DataDispoLayout layout);
		DialogResult ShowActivityHistoryDialog(ts_DataActivity activity, bool withCancelOption);
		/// <summary>
		/// Overload that also receives one specific ts_DataActivityHistory entry besides the
		/// activity.
		/// </summary>
		DialogResult ShowActivityHistoryDialog(ts_DataActivity activity, ts_DataActivityHistory historyEntry, bool withCancelOption);
		void ApplyTimetableToFutureActivities(ts_DataProduction production);

		/// <summary>
		/// Batch form of CheckAndAutoCastActivity. roleTypes and ownerGroups default to null, room
		/// collision detection stays on unless disabled, and addtech defaults to true. The non-null
		/// result reports ActivityChanges.
		/// </summary>
		[NotNull]
		OperationResult<ActivityChanges> CheckAndAutoCastActivities(IList<ts_DataActivity> activities,
		                                                            bool disableRoomCollisionDetection = false,
		                                                            IList<ts_DataRoleType> roleTypes = null,
		                                                            AutoCastOptions autoCastOptions =
			                                                            AutoCastOptions.AutoCastChanges,
		                                                            bool checkAndCompleteCountDown = false,
		                                                            IList<ts_DataOwnerGroup> ownerGroups = null,
		                                                            bool addtech = true);

		[NotNull]
		OperationResult<ActivityChanges> CheckAndAutoCastActivity([NotNull] ts_DataActivity activity,
		                                                          AutoCastOptions autoCastOptions =
			                                                          AutoCastOptions.AutoCastChanges);

		DialogResult ShowActivitySubscriptionDialog(ts_DataActivity activity);

		/// <summary>
		/// Returns a plain non-null OperationResult with no change set, unlike Save.
		/// </summary>
		[NotNull]
		OperationResult DeleteActivity(ts_DataActivity activity);

		bool AddActivitySeasonToProductionSeasonsDialogs(ts_DataActivity activity);

		bool CreateAndSaveCountdownActivitiesAndTasks(ts_DataActivity activity, ts_DataCountDownType countDownType);

		/// <summary>
		/// Unlike the check methods, this requires an explicit AutoCastOptions and returns
		/// ts_DataCast items; roleTypes and ownerGroups may be null.
		/// </summary>
		IList<ts_DataCast> AutoCastActivity(ts_DataActivity activity, [CanBeNull] IEnumerable<ts_DataRoleType> roleTypes,
		                                    [CanBeNull] IEnumerable<ts_DataOwnerGroup> ownerGroups,
		                                    AutoCastOptions autoCast);

		/// <summary>
		/// Same parameters and bool result as CreateAndSaveCountdownActivitiesAndTasks.
		/// </summary>
		bool CreateAndSaveCountdownActivities(ts_DataActivity activity, ts_DataCountDownType countDownType);
	}
}
