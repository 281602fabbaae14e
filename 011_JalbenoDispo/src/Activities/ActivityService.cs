/*
 * Checks, creates, copies, saves and adjusts disposition activities and their cast. CheckActivity
 * loads the day's activities once and hands them to the room, production-resource and
 * resource-object checks, then adds subscription and cast checks. All findings gather as messages
 * or child check objects on one CheckObject, whose reject and apply handlers revert changes or set
 * the optional status. GetNewActivity builds a cached activity, refuses it without write
 * permission and fills in stage, type and status defaults; SaveActivity saves, adds default
 * journey timetables and notifies. ChangeSubActivities carries a main activity's changes over to
 * its sub activities.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Jalbeno.Core;
using Jalbeno.Core.Features;
using Jalbeno.Dispo.ActivityRequests;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo.Timetable;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Activities
{
	/// <summary>
	/// Implements IActivityService and holds no state besides the five injected services, so all
	/// changing state lives on the activities and check objects passed in.
	/// </summary>
	[UsedImplicitly]
	public class ActivityService : IActivityService
	{
		/// <summary>
		/// Shows the error dialogs of GetNewActivity when permission is missing or filling the new
		/// activity throws.
		/// </summary>
		private readonly IMessageService m_messageService;
		/// <summary>
		/// Creates, copies and cancels cast entries, builds their check objects and reports the
		/// cast that cannot be saved, together with its messages.
		/// </summary>
		private readonly ICastService m_castService;
		/// <summary>
		/// Answers permission questions: whether an activity or its subscriptions are writable, and
		/// which activity types and statuses the user may write.
		/// </summary>
		private readonly IUserService m_userService;
		/// <summary>
		/// Sends the notifications that SaveActivity triggers after a status, time or location
		/// change.
		/// </summary>
		private readonly IActivityRequestNotifyingService m_activityRequestNotifyingService;
		/// <summary>
		/// Tells whether the resource-object feature is in use; CheckResourceObjects adds nothing
		/// when it is not.
		/// </summary>
		private readonly IUserFeatureService m_userFeatureService;

		#region Constructor

		/// <summary>
		/// Stores the injected services; none is tested for null here, so a null one fails only
		/// when first used.
		/// </summary>
		public ActivityService(IMessageService messageService, ICastService castService, IUserService userService, IActivityRequestNotifyingService activityRequestNotifyingService, IUserFeatureService userFeatureService)
		{
			m_messageService = messageService;
			m_castService = castService;
			m_userService = userService;
			m_activityRequestNotifyingService = activityRequestNotifyingService;
			m_userFeatureService = userFeatureService;
		}

		#endregion

		#region CheckObject

		/// <summary>
		/// Returns one sub-activity check object per sub activity whose activity type the current
		/// user cannot write, each carrying a warning flagged true; the list is empty when every
		/// type is writable.
		/// </summary>
		private IEnumerable<ICheckObjects> CheckSubactivities(IList<ts_DataActivity> subActivitiesToCheck)
		{
			var returnList = new List<ICheckObjects>();
			if (subActivitiesToCheck.Count > 0)
			{
				foreach (var sub in subActivitiesToCheck.Where(n => !CanWriteType(n)))
				{
					var check = GetSubActivityCheckObject(sub);
					check.AddWarning(string.Format(Properties.Resources.ActivityService_CheckSubactivities_NoActivityTypePermission, sub.ActivityType), true);
					returnList.Add(check);
				}
			}
			return returnList;
		}

		/// <summary>
		/// Delegates to the activity type's permission test for the current user; the activity and
		/// its type must not be null.
		/// </summary>
		public bool CanWriteType([NotNull] ts_DataActivity activity)
		{
			return activity.ActivityType.HasCurrentUserWritePermission();
		}

		/// <summary>
		/// Adds infos if the activityResource is used in an activity at the same time.
		/// </summary>
		/// <param name="activity"></param>
		/// <param name="activitiesAtTheSameTime"></param>
		/// <param name="check"></param>
		private void CheckResourceObjects(ts_DataActivity activity, ts_DataActivity_C activitiesAtTheSameTime, CheckObject<ts_DataActivity> check)
		{
			// Without the resource-objects feature no info is added at all.
			if (!m_userFeatureService.IsFeatureUsed("jalbeno.dispo.ActivityResources", false))
				return;

			if (activity.ResourceObjects.Count == 0) return;

			// Taken as a list so the intersection below compares against a fixed snapshot.
			var resourceObjectsToCheckAgainst = activity.ResourceObjects.ToList();
			// Collects the resource objects of every other activity of the day, excluding this one
			// by id, and keeps those the overlap comparer matches with one of this activity's
			// objects. Intersect also collapses entries the comparer treats as equal, so matching
			// uses yield one message.
			var resourceObjectsInActivitiesAtSameTime = activitiesAtTheSameTime
				.Where(n => n.ActivityId != activity.ActivityId)
				.SelectMany(n => n.ResourceObjects)
				.ToList()
				.Intersect(resourceObjectsToCheckAgainst, new ActivityResourceObjectOverlapComparer())
				.ToList();

			// Preloads the matched entries' resource objects before the loop reads their names and
			// identification codes.
			ts_DataActivityResourceObject_C.PreloadResourceObjects(resourceObjectsInActivitiesAtSameTime);
			foreach (var activityResourceObject in resourceObjectsInActivitiesAtSameTime)
			{
				// Each clash is only an info, not a warning, so it does not hook the
				// optional-status apply handler in CheckActivity.
				check.AddInfo(string.Format(Properties.Resources.ActivityService_CheckResourceObjects_UsageMessage, activityResourceObject.ResourceObject.Name.AddWithBrackets(activityResourceObject.ResourceObject.IdentificationCode), activityResourceObject.Activity));
			}
		}
		#endregion

		#region Check

		/// <summary>
		/// Runs every check on one activity and its optional sub activities into the given check
		/// object. The order matters: CheckActivityOverlapping assigns check.Messages outright when
		/// a room check is required, so it must run before the resource checks append their infos,
		/// and the warning test at the end sees everything gathered.
		/// </summary>
		public void CheckActivity(ts_DataActivity activity, CheckObject<ts_DataActivity> check, HashSet<ts_DataCast> noCheckCastList, bool disableRoomCollisionDetection = false, IList<ts_DataActivity> subActivitiesToCheck = null, bool checkCastAlways = false)
		{
			// A null sub-activity list is treated as empty so every later step can enumerate it.
			var subActivities = subActivitiesToCheck ?? new List<ts_DataActivity>(0);
			check.CheckObjects.AddRange(CheckSubactivities(subActivities));

			// Room, resource and cast clashes are looked for among the activities of the same day.
			var activitiesAtTheSameDay = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter { Start = activity.Date.Date, End = activity.Date.Date.AddDays(1).AddTicks(-1) });
			// Callers may turn off the room check; the resource and resource-object checks still
			// run.
			if (!disableRoomCollisionDetection)
				CheckActivityOverlapping(activity, subActivities, activitiesAtTheSameDay, check);
			CheckRessources(activity, activitiesAtTheSameDay, check);
			CheckResourceObjects(activity, activitiesAtTheSameDay, check);
			check.CheckObjects.AddRange(CheckSubscription(activity));

			// The cast is checked when time or place changed, or always on request.
			if (checkCastAlways || activity.ActivityChanges.IsFlaggedWith(FlagType.Any, ActivityChanges.DateTime, ActivityChanges.Start, ActivityChanges.End, ActivityChanges.Location, ActivityChanges.New))
				check.CheckObjects.AddRange(CheckCastOverlapping(null, GetCastForCastCheck(activity, subActivities, noCheckCastList), activity, false));

			// Reject is always hooked and reverts a saved activity's changes.
			check.PerformReject += ActivityCheckItemPerformReject;
			// Apply is hooked only when some message is a warning; applying then stores the
			// activity with the default optional status.
			if (check.Messages.Any(n => n.Type == MessageType.Warning))
				check.PerformApply += ActivityCheckItemPerformApplyWithOptional;
		}

		/// <summary>
		/// Flattens the per-activity results into one list, one check object per activity.
		/// </summary>
		public IList<CheckObject<ts_DataActivity>> CheckForDelete(IEnumerable<ts_DataActivity> activities)
		{
			return activities.SelectMany(CheckForDelete).ToList();
		}

		/// <summary>
		/// Builds one check object for deleting the activity: a warning when the user cannot write
		/// it, plus one child check per non-canceled cast entry. The check object is fresh, so
		/// AddAndMergeDeletedCast finds no earlier cast checks on it and simply adds the delete
		/// checks.
		/// </summary>
		public IList<CheckObject<ts_DataActivity>> CheckForDelete(ts_DataActivity activity)
		{
			var check = GetActivityCheckObject(activity);
			if (!m_userService.IsActivityWritable(activity))
				check.AddWarning(Properties.Resources.ActivityService_SaveActivity_PermissionDenied, true);
			AddAndMergeDeletedCast(check, GetCast2Delete(activity));
			return new List<CheckObject<ts_DataActivity>> { check };
		}

		/// <summary>
		/// One check object per non-canceled cast entry; its apply handler deletes the entry and
		/// removes it from the activity, so nothing is deleted until the check is applied.
		/// </summary>
		public List<CheckObject<ts_DataCast>> GetCast2Delete(ts_DataActivity activity)
		{
			var result = new List<CheckObject<ts_DataCast>>();
			foreach (var cast in activity.GetCastWithoutCanceled())
			{
				var chk = m_castService.CreateNewCheckObject(cast, false, true);
				chk.PerformApply += CastDeleteChkOnPerformApply;
				result.Add(chk);
			}
			return result;
		}

		/// <summary>
		/// Returns the activity's canceled cast plus any extra entries; the HashSet drops
		/// duplicates, so a canceled entry that is also in the extra list appears once.
		/// </summary>
		public HashSet<ts_DataCast> GetCast2Ignore(ts_DataActivity activity, IEnumerable<ts_DataCast> additionalCast2Ignore = null)
		{
			// Canceled cast needs no check.
			var result = new HashSet<ts_DataCast>(activity.Cast.Where(n => n.IsCanceled));
			if (additionalCast2Ignore != null)
				result.UnionWith(additionalCast2Ignore);
			return result;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Gathers the activity's non-canceled cast minus the entries in noCheckCastList, then adds
		/// the sub activities' non-canceled cast, with Union dropping repeats. Sub-activity entries
		/// are not filtered by noCheckCastList. Position infos are loaded once for the distinct
		/// roles before the list is returned.
		/// </summary>
		[NotNull]
		private IList<ts_DataCast> GetCastForCastCheck([NotNull] ts_DataActivity activity, [CanBeNull] IList<ts_DataActivity> subActivitiesToCheck, [CanBeNull] HashSet<ts_DataCast> noCheckCastList)
		{
			var castListToCheck = noCheckCastList != null ? activity.GetCastWithoutCanceled().Where(n => !noCheckCastList.Contains(n)) : activity.GetCastWithoutCanceled();
			if (subActivitiesToCheck != null)
			{
				castListToCheck = castListToCheck.Union(subActivitiesToCheck.SelectMany(n => n.GetCastWithoutCanceled()));
			}
			// Materialized once so the role loading and the caller enumerate the same list instead
			// of re-running the query.
			var castToCheck = castListToCheck.ToList();
			ts_DataRole_C.LoadRolePositionInfos(castToCheck.Select(n => n.Role).Distinct().ToList());
			return castToCheck;
		}

		/// <summary>
		/// Check object for a single activity, labelled by ActivityCheckMessageFunc.
		/// </summary>
		private static CheckObject<ts_DataActivity> GetActivityCheckObject(ts_DataActivity activity)
		{
			return new CheckObject<ts_DataActivity>(activity, ActivityCheckMessageFunc(activity));
		}

		/// <summary>
		/// Connecting needs one main-type and one sub-type activity, in either order, an unlocked
		/// source, and the same production and variant. A null input, or two main or two sub types,
		/// gives false. Only the source's lock is tested.
		/// </summary>
		public bool CanConnectActivities(ts_DataActivity sourceActivity, ts_DataActivity targetActivity)
		{
			if (sourceActivity != null && targetActivity != null)
			{
				if ((sourceActivity.ActivityType.IsMainActivityType && targetActivity.ActivityType.IsSubActivityType) ||
					(sourceActivity.ActivityType.IsSubActivityType && targetActivity.ActivityType.IsMainActivityType))
				{
					if (!sourceActivity.IsLocked && sourceActivity.Production == targetActivity.Production && sourceActivity.Variant == targetActivity.Variant)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Determines whether the activities can be swapped.
		/// </summary>
		/// <remarks>
		/// Both activites must not be null and neither must be locked
		/// </remarks>
		public bool CanSwapActivities(ts_DataActivity sourceActivity, ts_DataActivity targetActivity)
		{
			return sourceActivity != null && targetActivity != null && !sourceActivity.IsLocked && !targetActivity.IsLocked;
		}

		/// <summary>
		/// Uses the same label as the plain activity check, built from the pair's key; the list in
		/// the pair travels along as the check's data.
		/// </summary>
		private static CheckObject<KeyValuePair<ts_DataActivity, IList<ts_DataActivity>>> GetActivityCheckObject(KeyValuePair<ts_DataActivity, IList<ts_DataActivity>> activity)
		{
			return new CheckObject<KeyValuePair<ts_DataActivity, IList<ts_DataActivity>>>(activity, ActivityCheckMessageFunc(activity.Key));
		}

		/// <summary>
		/// Sub-activity check with the countdown prefix in its label; the true and false texts
		/// differ between a new sub activity and one already saved.
		/// </summary>
		private static CheckObject<ts_DataActivity> GetSubActivityCheckObject([NotNull] ts_DataActivity activity)
		{
			var check = new CheckObject<ts_DataActivity>(activity, SubActivityCheckMessageFunc(activity));
			var isNew = activity.IsNew;
			check.TrueText = isNew ? Properties.Resources.ActivityService_GetSubActivityCheckObjectTrueNewText : Properties.Resources.ActivityService_GetSubActivityCheckObjectTrueOldText;
			check.FalseText = isNew ? Properties.Resources.ActivityService_GetSubActivityCheckObjectFalseNewText : Properties.Resources.ActivityService_GetSubActivityCheckObjectFalseOldText;
			return check;
		}

		/// <summary>
		/// Label: short date, short start and end times, type short name, title and stage short
		/// name in brackets, all in the current culture's formats.
		/// </summary>
		private static string ActivityCheckMessageFunc([NotNull] ts_DataActivity a)
		{
			return $"{a.Date:d} {a.Start.ToShortTimeString()} - {a.End.ToShortTimeString()} {a.ActivityType.ShortName} {a.Title} ({a.Stage.ShortName})";
		}

		/// <summary>
		/// The same label with the countdown text in front, so sub-activity entries stand apart
		/// from the main activity.
		/// </summary>
		private static string SubActivityCheckMessageFunc([NotNull] ts_DataActivity a)
		{
			return $"{Properties.Resources.ActivityService_CountdownActivity} {a.Date:d} {a.Start.ToShortTimeString()} - {a.End.ToShortTimeString()} {a.ActivityType.ShortName} {a.Title} ({a.Stage.ShortName})";
		}

		/// <summary>
		/// Determines if there are any activities competing for required resources.
		/// </summary>
		/// <param name="activity">The activity to check.</param>
		/// <param name="activitiesAtTheSameTime">The other activities at the same time.</param>
		/// <param name="check">The check.</param>
		private static void CheckRessources([NotNull] ts_DataActivity activity, IList<ts_DataActivity> activitiesAtTheSameTime, CheckObject<ts_DataActivity> check)
		{
			#region #6020

			// Only production resources whose resource type the activity type requires are checked
			// for capacity.
			foreach (var prodRes in activity.Production.ProductionResources) // = Räume in der Produktion
			{
				// All over an empty resource-type list is true, so an activity type without
				// resource types skips every resource.
				if (activity.ActivityType.ResourceTypes.All(n => n.ResourceTypeId != prodRes.Resource.ResourceTypeId))
					continue;

				// sum counts the units already taken by block periods and other activities
				// overlapping this one; blockingMessage lists them line by line.
				var blockingMessage = string.Empty;
				var sum = 0;
				// Block periods whose span touches the activity's period, intersection included,
				// each take their Count units; a count above one is noted beside its line.
				foreach (var blocking in prodRes.Resource.BlockPeriods
					.Where(n => n.DateTimePeriod.OverlapsWith(activity.Period, PeriodComparisonType.IncludesIntersection)))
				{
					sum += blocking.Count;
					blockingMessage = blockingMessage.AddLine(blocking.ToString());
					if (blocking.Count > 1)
					{
						blockingMessage = blockingMessage.AddWithSpace($"{blocking.Count} x benötigt");
					}
				}

				// Other activities of the day, excluding this one by id, that overlap in time and
				// whose type also needs this resource type add the units their own production
				// reserves of the same resource.
				foreach (var actList in activitiesAtTheSameTime.Where(n => n.ActivityId != activity.ActivityId
				                                                && n.Period.OverlapsWith(activity.Period, PeriodComparisonType.IncludesIntersection)
				                                                && n.ActivityType.ResourceTypes.Any(n2 => n2.ResourceTypeId == prodRes.Resource.ResourceTypeId)))
				{
					// SingleOrDefault throws if the other production lists this resource more than
					// once; a production that does not list it contributes nothing.
					var prodRes2 = actList.Production.ProductionResources.SingleOrDefault(n => n.ResourceId == prodRes.ResourceId); // = benötigter  Raum in Vorstellung

					if (prodRes2 == null) continue;

					sum += prodRes2.Count;
					blockingMessage = blockingMessage.AddLine(actList.ToString());
					if (prodRes2.Count > 1)
					{
						blockingMessage = blockingMessage.AddWithSpace($"{prodRes2.Count} x");
					}
				}

				// Example: a resource with Count 2, one block period of 1 and one other activity
				// needing 1 give sum 2. This production needing 1 makes 3, which is above 2, so an
				// info is added; with sum 1 the total would be 2 and nothing is added.
				if (sum + prodRes.Count > prodRes.Resource.Count)
				{
					// Only an info, so it never hooks the optional-status apply. The second
					// argument names the resource and adds the available and needed counts only
					// when they are above one.
					check.AddInfo(string.Format(Properties.Resources.ActivityService_Ressources_Overlappting,
						blockingMessage,
						$"{prodRes.Resource.DisplayValue}{(prodRes.Resource.Count > 1 ? $", {prodRes.Resource.Count} x vorhanden" : string.Empty)}{(prodRes.Count > 1 ? $", {prodRes.Count} x benötigt" : string.Empty)}"));
				}
			}
			#endregion
		}

		/// <summary>
		/// Adds messages to the check object, if an activity at the same time reserves the same room.
		/// </summary>
		public void CheckActivityOverlapping([NotNull] ts_DataActivity activity, [CanBeNull] IList<ts_DataActivity> subActivitiesToCheck, IEnumerable<ts_DataActivity> activitiesAtTheSameDay, [NotNull] CheckObject<ts_DataActivity> check)
		{
			// A null sub-activity list counts as empty.
			var subActivities = subActivitiesToCheck ?? new List<ts_DataActivity>(0);
			// Candidates are the day's activities other than this one and its sub activities,
			// whose stage and type take part in overlap checks; they are then split by whether
			// their status is request.
			var activitiesAtTheSameTime = activitiesAtTheSameDay.Where(n => n.ActivityId != activity.ActivityId && !subActivities.Select(n2 => n2.ActivityId).Contains(n.ActivityId) && !n.Stage.NoOverlapCheck && !n.ActivityType.NoOverlap).ToList();
			var contractedActivitiesToCheckAgainst = activitiesAtTheSameTime.Where(n => n.ActivityStatus.Status != ts_AuffStatus.request).ToList();
			var requestedActivitiesToCheckAgainst  = activitiesAtTheSameTime.Where(n => n.ActivityStatus.Status == ts_AuffStatus.request).ToList();

			// A required check replaces check.Messages with the clashes against non-request
			// activities, which is why CheckActivity runs this before anything else adds messages.
			if (IsOverlappingCheckRequired(activity))
			{
				check.Messages = CheckRoomOverlapping(activity, contractedActivitiesToCheckAgainst);
			}
			// With the optional-info setting on, request activities are compared too. A request
			// activity skips the required check above, so here it also gets its clashes with
			// non-request activities.
			if (IsOverlappingInfoCheckRequiered(activity))
			{
				if (activity.ActivityStatus.Status == ts_AuffStatus.request)
				{
					check.Messages.AddRange(CheckRoomOverlapping(activity, contractedActivitiesToCheckAgainst));
				}
				check.Messages.AddRange(CheckRoomOverlapping(activity, requestedActivitiesToCheckAgainst));
			}

			// Each sub activity is compared only with non-request activities, whatever its change
			// flags, and gets its own child check object only when it has clashes.
			foreach (var sub in subActivities)
			{
				{
					var messages = CheckRoomOverlapping(sub, contractedActivitiesToCheckAgainst);
					if (messages.Count > 0)
					{
						var subCheckObject = GetSubActivityCheckObject(sub);
						subCheckObject.Messages = messages;
						check.CheckObjects.Add(subCheckObject);
					}
				}
			}
		}

		/// <summary>
		/// True when time, place, type or newness changed, the stage and type take part in overlap
		/// checks, the activity is not canceled and the dispo setting asks for optional overlap
		/// infos. Unlike IsOverlappingCheckRequired, a request status does not exclude it.
		/// </summary>
		private static bool IsOverlappingInfoCheckRequiered(ts_DataActivity activity)
		{
			return activity.ActivityChanges.IsFlaggedWith(FlagType.Any, ActivityChanges.DateTime, ActivityChanges.Start, ActivityChanges.End, ActivityChanges.Location, ActivityChanges.ActivityType, ActivityChanges.New)
				&& !activity.Stage.NoOverlapCheck
				&& !activity.ActivityType.NoOverlap
				&& !activity.IsCanceled
				&& Core.DispoTools.DispositionSettings.ShowOptionalOverlappingsInfo;
		}

		/// <summary>
		/// Each other activity on the same location whose period touches this one's, intersection
		/// included, gives one message flagged true. It is only information when either side is
		/// optional or a request, otherwise a warning: two bookings where neither is optional or a
		/// request give a warning, while a request meeting such a booking gives information.
		/// </summary>
		private static IList<Message> CheckRoomOverlapping(ts_DataActivity activity, IEnumerable<ts_DataActivity> otherActivities)
		{
			// Get all overlapping activities for this location and room
			return otherActivities.Where(n => n.LocationId == activity.LocationId
											   && n.Period.OverlapsWith(activity.Period, PeriodComparisonType.IncludesIntersection)
				)
						 .Select(overActi => new Message(overActi.ActivityStatus.Status == ts_AuffStatus.optional || overActi.ActivityStatus.Status == ts_AuffStatus.request || activity.ActivityStatus.Status == ts_AuffStatus.optional || activity.ActivityStatus.Status == ts_AuffStatus.request
							 ? MessageType.Information
							 : MessageType.Warning, true, string.Format(Properties.Resources.ActivityService_CheckActivityOverlapping_OverlapsWithActivityText, overActi)))
						 .ToList();
		}

		/// <summary>
		/// The room check is required only when time, location, type or newness changed and the
		/// activity is not excluded by its stage, its type, a request status or cancellation.
		/// </summary>
		private static bool IsOverlappingCheckRequired([NotNull] ts_DataActivity activity)
		{
			var isAffected = activity.ActivityChanges.IsFlaggedWith(FlagType.Any, ActivityChanges.DateTime, ActivityChanges.Start, ActivityChanges.End, ActivityChanges.Location, ActivityChanges.ActivityType, ActivityChanges.New);
			var noChechRequired = activity.Stage.NoOverlapCheck || activity.ActivityType.NoOverlap || activity.ActivityStatus.Status == ts_AuffStatus.request || activity.IsCanceled;

			return isAffected && !noChechRequired;
		}

		/// <summary>
		/// Checks the Subsrcription.
		/// </summary>
		/// <param name="activity">The activity.</param>
		/// <returns>with Check-Messages.</returns>
		[NotNull]
		private static IEnumerable<ICheckObjects> CheckSubscription([NotNull] ts_DataActivity activity)
		{
			// Removes an entry from the activity's own list when another entry with the same
			// subscription id exists that is not new.
			for (int i = 0; i < activity.Subscriptions.Count; i++)
			{
				var item = activity.Subscriptions[i];
				if (activity.Subscriptions.LastOrDefault(n => n.SubscriptionId == item.SubscriptionId && !n.IsNew && !ReferenceEquals(item, n)) != null)
					activity.Subscriptions.RemoveAt(i);
			}

			// Only subscriptions whose own check yields messages get a check object, titled with
			// the subscription's name.
			var subscriptionCheck = activity.Subscriptions.Select(subscription => new { subscription, messages = subscription.GetCheckMessages() }).Where(n => n.messages.Count > 0);
			var result = new List<ICheckObjects>();
			foreach (var sub in subscriptionCheck)
			{
				var subCheck = new CheckObject<ts_DataActivitySubscription>(sub.subscription, sub.subscription.Subscription.Name, false, sub.messages);
				result.Add(subCheck);
			}
			return result;
		}

		/// <summary>
		/// Asks the cast service which entries cannot be saved; from CheckActivity the time range
		/// is null. Each entry is wrapped with its messages, and an empty cast list returns at
		/// once.
		/// </summary>
		private IEnumerable<ICheckObjects> CheckCastOverlapping(IList<ts_DataActivity> activitiesInTimeRange, [NotNull] IList<ts_DataCast> castToCheck, ts_DataActivity mainActivity, bool isWarning)
		{
			IList<ICheckObjects> checkObjects = new List<ICheckObjects>();
			if (castToCheck.Count == 0)
				return checkObjects;

			var unsavableCast = m_castService.GetUnsavableCasts(castToCheck, activitiesInTimeRange, isWarning, false);

			foreach (var castToMessage in unsavableCast)
			{
				// Entries belonging to an activity other than the main one, such as sub-activity
				// cast, get the countdown description.
				var chkObj = AddMessage(null, castToMessage.Key, castToMessage.Key.Activity != mainActivity, castToMessage.Value);
				// Rejecting a cast check removes a new entry from its activity and reverts a saved
				// one.
				chkObj.PerformReject += (sender, args) =>
				{
					if (args.Data.IsNew)
						args.Data.Activity.Cast.Remove(args.Data);
					else
						args.Data.RejectChanges();

					return true;
				};
				checkObjects.Add(chkObj);
			}
			return checkObjects;
		}

		#region Checkitem

		/// <summary>
		/// Reject reverts a saved activity; a new one is left as it is.
		/// </summary>
		private static bool ActivityCheckItemPerformReject(object sender, PerformActionEventArgs<ts_DataActivity> e)
		{
			if (!e.Data.IsNew)
			{
				e.Data.RejectChanges();
			}
			return true;
		}

		/// <summary>
		/// Applying despite warnings stores the activity with the default optional status instead
		/// of its own.
		/// </summary>
		private static bool ActivityCheckItemPerformApplyWithOptional(object sender, PerformActionEventArgs<ts_DataActivity> e)
		{
			e.Data.ActivityStatus = ts_DataActivityStatus_C.GetDefaultOptionalStatus();
			return true;
		}

		/// <summary>
		/// Formats the checkitem and adds messages to it.
		/// </summary>
		/// <param name="chkItm"></param>
		/// <param name="cast"></param>
		/// <param name="withCountDownActivityDescription"></param>
		/// <param name="messages"></param>
		/// <returns></returns>
		[NotNull]
		private CheckObject<ts_DataCast> AddMessage([CanBeNull] CheckObject<ts_DataCast> chkItm, [NotNull] ts_DataCast cast, bool withCountDownActivityDescription, IList<Message> messages)
		{
			// Check-Objekt initialisieren, falls nicht vorhanden (bei Overlapping-Checks wird beim ersten Durchlauf null übergeben)
			chkItm = chkItm ?? m_castService.CreateNewCheckObject(cast, withCountDownActivityDescription, false);

			// Nur Informationen vorhanden?
			var onlyInformation = messages.All(n => n.Type == MessageType.Information);

			// A check with only info messages is marked Checked. All over an empty message list is
			// true, so an entry without messages is marked as well.
			if (onlyInformation && !chkItm.Checked)
			{
				// Falls noch nicht geschehen, Checkbox checken
				chkItm.Checked = true;
			}

			// Replaces any earlier messages with this list.
			chkItm.Messages = messages;

			return chkItm;
		}

		#endregion

		#region Create
		
		/// <summary>
		/// Creates a new activity based on the given activity, optionally copying its cast.
		/// </summary>
		/// <param name="copyFrom"></param>
		/// <param name="copyCast"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		private ts_DataActivity CreateNewActivity([NotNull] ts_DataActivity copyFrom, bool copyCast, DateTime startTime, DateTime endTime)
		{
			// Copies the source's stage, type, production, status, print flags, notes, secrecy and
			// variant through GetNewActivity. Only the time of day of start and end is used, and
			// the date comes from the source. Null comes back when GetNewActivity refused or
			// failed.
			var newActivity = GetNewActivity(new NewActivityInformation(copyFrom.Date)
			{
				Stage = copyFrom.Stage,
				ActivityType = copyFrom.ActivityType,
				Production = copyFrom.Production,
				ActivityStatus = copyFrom.ActivityStatus,
				StartTime = startTime.TimeOfDay,
				EndTime = endTime.TimeOfDay,
				PrintStart = copyFrom.PrintStartTime,
				PrintEnd = copyFrom.PrintEndTime,
				Note = copyFrom.ArtisticNote,
				TechnicalNote = copyFrom.TechnicalNote,
				IsPrivate = copyFrom.IsSecret,
				ActivityTargetVariant = copyFrom.Variant
			});

			if (newActivity == null) return null;
			// LongNote is not set in the information above, so it is copied here, and only when it
			// is not empty.
			if (!string.IsNullOrEmpty(copyFrom.LongNote))
			{
				newActivity.LongNote = copyFrom.LongNote;
			}
			if (copyCast)
			{
				// Besetzungen kopieren (ohne abgesagte und ohne gesperrte)
				newActivity.Cast = new List<ts_DataCast>();
				// Loads the source's cast with cover and without canceled entries, limited to
				// owner groups the user may write in the Besetzung area, with persons and roles
				// preloaded; locked entries are skipped below.
				var castList = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(copyFrom)
				                                                       	{
				                                                       		WithCover = true,
				                                                       		WithCanceledCast = false,
				                                                       		Groups = ts_evt.Security.User.UserGroups.Where(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Besetzung && n.HasWritePermission == GroupRight.Ok).Select(n => n.OwnerGroup),
				                                                       		PreloadPersons = true,
				                                                       		PreloadRoles = true,
				                                                       		Preload = CastFilter.PreLoading.FirstLevel
				                                                       	});
				foreach (var cast in castList.Where(n => !n.IsLocked))
				{
					m_castService.CopyCastInActivity(cast, newActivity);
				}
				// Besetzte Szenen kopieren
				if (copyFrom.CastedScenes.Count > 0)
				{
					foreach (var basiccast in copyFrom.CastedScenes)
					{
						// Each casted scene becomes a new cached scene of the new activity with
						// the same content, offsets, times and print flags; scenes are copied only
						// together with the cast.
						var activityScene = ts_evt.DataCache.GetDataNew<ts_DataActivityScene_C, ts_DataActivityScene>();
						activityScene.Activity = newActivity;
						activityScene.PartContent = basiccast.PartContent;
						activityScene.ScheduledBasicCastFlag = basiccast.ScheduledBasicCastFlag;
						activityScene.StartOffsetMinutes = basiccast.StartOffsetMinutes;
						activityScene.EndOffsetMinutes = basiccast.EndOffsetMinutes;
						activityScene.Start = basiccast.Start;
						activityScene.End = basiccast.End;
						activityScene.Content = basiccast.Content;
						activityScene.InstructionNotes = basiccast.InstructionNotes;
						activityScene.PartContent = basiccast.PartContent;
						activityScene.InAddition = basiccast.InAddition;
						activityScene.PrintEnd = basiccast.PrintEnd;
						activityScene.PrintStart = basiccast.PrintStart;
						activityScene.ScheduledBasicCastFlag = basiccast.ScheduledBasicCastFlag;

						newActivity.CastedScenes.Add(activityScene);
					}
				}
			}

			return newActivity;
		}

		#endregion
		#endregion

		#region Member
		[CanBeNull]
		public ts_DataActivity GetNewActivity(ts_DataActivity copyFrom, bool copyCast)
		{
			// Keeps the source's start and end times; the date also comes from the source.
			return CreateNewActivity(copyFrom, copyCast, copyFrom.StartTime, copyFrom.EndTime);
		}

		/// <summary>
		/// Returns only the newly created cast. With replaceCast false, a role that already has any
		/// non-canceled entry is left untouched; with true, those entries are canceled first, so a
		/// role cast twice gets both canceled and one new entry.
		/// </summary>
		public IList<ts_DataCast> CastRoles(ts_DataActivity activity, IEnumerable<ts_DataRole> roles, bool replaceCast)
		{
			var result = new List<ts_DataCast>();
			foreach (var role in roles)
			{
				// A role already cast is skipped, or its cast is canceled when it is to be replaced.
				var existing = activity.GetCastWithoutCanceled().Where(n => n.RoleId == role.RoleId).ToList();
				if (existing.Count > 0 && !replaceCast) continue;
				existing.ForEach(m_castService.Cancel);
				result.Add(m_castService.CreateNewCast(activity, role));
			}
			return result;
		}

		/// <summary>
		/// Does nothing unless both activities are non-null and unlocked; only date, start, end and
		/// stage are exchanged, and nothing is saved.
		/// </summary>
		public void SwapActivities(ts_DataActivity sourceActivity, ts_DataActivity targetActivity)
		{
			if (!CanSwapActivities(sourceActivity, targetActivity)) return;
			// Date, times and stage change places.
			var date = sourceActivity.Date; var start = sourceActivity.StartTime; var end = sourceActivity.EndTime; var stage = sourceActivity.Stage;
			sourceActivity.Date = targetActivity.Date; sourceActivity.StartTime = targetActivity.StartTime; sourceActivity.EndTime = targetActivity.EndTime; sourceActivity.Stage = targetActivity.Stage;
			targetActivity.Date = date; targetActivity.StartTime = start; targetActivity.EndTime = end; targetActivity.Stage = stage;
		}

		/// <summary>
		/// Applies the production's default journey timetables to this activity alone; force
		/// deletes its existing timetables first.
		/// </summary>
		public void ApplyProductionDefaultJourneyTimetable(ts_DataActivity activity, bool force = false)
		{
			ApplyProductionDefaultJourneyTimetable(activity, force, null);
		}

		/// <summary>
		/// A new activity on the given date and stage with both print flags set.
		/// </summary>
		[CanBeNull]
		public ts_DataActivity GetNewActivity(DateTime date, ts_DataLocation defaultStage)
		{
			return GetNewActivity(new NewActivityInformation(date) { Stage = defaultStage, PrintStart = true, PrintEnd = true });
		}

		/// <summary>
		/// Creates a new activity, checks the write permission and applies the given information.
		/// </summary>
		/// <param name="informations"></param>
		/// <returns></returns>
		[CanBeNull]
		public ts_DataActivity GetNewActivity(INewActivityInformation informations)
		{
			// Fails with an error dialog and null when the user cannot write the new activity.
			var newActivity = GetNewActivity();

			if (newActivity.Permission != SQLRight.Write)
			{
				m_messageService.ShowError(Properties.Resources.NoAddNewRightInViewMessage,
					Properties.Resources.NoAcivityTypRightsCaption);
				return null;
			}

			try
			{
				newActivity.Date = informations.Date;
				newActivity.ArtisticNote = informations.Note;
				newActivity.TechnicalNote = informations.TechnicalNote;
				newActivity.LongNote = informations.LongNote;

				if (!string.IsNullOrEmpty(informations.LongNote))
				{
					newActivity.LongNote = informations.LongNote;
				}
				if (informations.Stage != null)
				{
					newActivity.Stage = informations.Stage;
				}
				if (informations.IsPrivate.HasValue)
				{
					newActivity.IsSecret = informations.IsPrivate.Value;
				}
				// A production given without an explicit stage supplies its performance stage.
				if (informations.Production != null)
				{
					newActivity.Production = informations.Production;
					if (informations.Stage == null && newActivity.Production.PerformanceStage != null)
					{
						newActivity.Stage = newActivity.Production.PerformanceStage;
					}
				}
				// The requested type wins; otherwise the default type for stage, morning and
				// weekday is picked from the types the user may write. Morning is a true IsMorning
				// or an hour of the activity's current Start below 15, read before the start time
				// is assigned further down; a false IsMorning does not override the hour test.
				var overviewAllowsAddNewActType = informations.ActivityType
				                                  ??
				                                  ts_DataActivityType_C.GetDefault(newActivity.Stage,
				                                                                   informations.IsMorning.HasValue &&
				                                                                   informations.IsMorning.Value || newActivity.Start.Hour < 15,
				                                                                   informations.Date.DayOfWeek, m_userService.GetActivityTypesToWrite);
				// With no writable type, only members of the EditActivityRequests database role
				// get a type, as a request with a default drawn from all types outside one
				// excluded category. If no type remains, First throws and the catch below reports
				// it. Others keep the new activity without type or status.
				if (overviewAllowsAddNewActType == null)
				{
					if (ts_evt.Security.IsMemberInDatabaseRole("EditActivityRequests"))
					{
						newActivity.ActivityStatus = ts_DataActivityStatus_C.GetDefaultRequestStatus();
						overviewAllowsAddNewActType = ts_DataActivityType_C.GetDefault(newActivity.Stage, informations.IsMorning.HasValue && informations.IsMorning.Value || newActivity.Start.Hour < 15, informations.Date.DayOfWeek, ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(n => n.Category != (ActivityTypeCategory)99).ToList());
						newActivity.ActivityType = overviewAllowsAddNewActType ?? ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(n => n.Category != (ActivityTypeCategory)99).First();
					}
				}
				else
				{
					newActivity.ActivityType = overviewAllowsAddNewActType;
					// A status the user may not write falls back to the default request status.
					newActivity.ActivityStatus = m_userService.GetActivityStatusToWrite().Any(a => a == informations.ActivityStatus)
						? informations.ActivityStatus
						: ts_DataActivityStatus_C.GetDefaultRequestStatus();
				}
				if (informations.ActivityTargetVariant != null)
				{
					newActivity.Variant = informations.ActivityTargetVariant;
				}
				// Only the time of day is taken and added to the base date period's start, so
				// times sit on a fixed base date and the real day is kept in Date.
				newActivity.StartTime = ts_DateTime.BaseDatePeriod.Start.Add(informations.StartTime);
				newActivity.EndTime = ts_DateTime.BaseDatePeriod.Start.Add(informations.EndTime);
				newActivity.PrintStartTime = informations.PrintStart;
				newActivity.PrintEndTime = informations.PrintEnd;

			}
			catch (Exception ex)
			{
				// Any exception while filling is shown as a rights validation error, and null is
				// returned instead of a partly filled activity.
				m_messageService.ShowError(string.Format(Properties.Resources.RightValidationFailMessage, ex.Message), Properties.Resources.RightValidationFailCaption);
				return null;
			}
			return newActivity;
		}

		public ts_DataActivity GetNewActivity()
		{
			// A fresh activity from the data cache, not yet checked for permission.
			return ts_evt.DataCache.GetDataNew<ts_DataActivity_C, ts_DataActivity>();
		}

		/// <summary>
		/// Creates and saves a one-hour child activity of the source on the same date, stage and
		/// production. It starts at the latest end among the source and the activities its filter
		/// loads: a source ending at 11:00 and a loaded activity ending at 12:30 give 12:30 to
		/// 13:30. A failed save throws with the save message.
		/// </summary>
		public ts_DataActivity CopyActivity(ts_DataActivity source)
		{
			//Spät möglichste Untergrenze
			var startTime = new DateTime(source.EndTime.Ticks);

			// Überschneidungen mit anderen Activities vermeiden
			foreach (var activity in new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(source), null))
			{
				if (activity.EndTime > startTime)
					startTime = activity.EndTime;
			}

			var newactivity = GetNewActivity();
			newactivity.Date = source.Date;
			newactivity.Stage = source.Stage;
			newactivity.Production = source.Production;
			newactivity.StartTime = startTime;
			newactivity.ParentActivity = source;
			newactivity.EndTime = startTime.AddHours(1);
			newactivity.ActivityTypeId = 0;

			string message;
			if (!newactivity.Save(out message))
				throw new Exception(message);

			return newactivity;
		}

		public FontStyle GetStatusStyle(ts_DataActivityStatus status)
		{
			return GetStatusStyleImp(status);
		}
		
		/// <summary>
		/// Request, unconfirmed and optional statuses are italic, the three canceled statuses are
		/// struck out, and every other status is regular.
		/// </summary>
		public static FontStyle GetStatusStyleImp(ts_DataActivityStatus status)
		{
			switch (status.Status)
			{
				case ts_AuffStatus.request:
				case ts_AuffStatus.unconfirmed:
				case ts_AuffStatus.optional:
					return FontStyle.Italic;
				case ts_AuffStatus.canceled:
				case ts_AuffStatus.canceledExtern:
				case ts_AuffStatus.canceledrequest:
					return FontStyle.Strikeout;
				default:
					return FontStyle.Regular;
			}
		}

		/// <summary>
		/// The change-log icon of an activity and its tool tip: the latest log entry the current user has not yet
		/// acknowledged decides it (a canceled activity shows the cancel icon, a new entry the add icon, an entry written
		/// by hand the manual icon, any other change the change icon); no icon and an unchanged text when there is none.
		/// </summary>
		public static void GetChangeLogInformation(ts_DataActivity activity, out Image image, ref string toolTipText)
		{
			image = null;
			// The newest unacknowledged entry by CreateAt decides; with none, the image stays null
			// and the caller's text is kept.
			ts_DataActivityHistory last = activity.AuffLogUnComfirmd.OrderByDescending(n => n.CreateAt).FirstOrDefault();
			if (last == null)
				return;
			string text;
			if (activity.IsCanceled)
			{
				image = Jalbeno.Core.ImageResources.Cancel_8x8;
				text = Properties.Resources.ActivityService_GetChangeLogInformation_CanceledToolTip;
			}
			else if (last.XhMode == XHMode.New)
			{
				image = Jalbeno.Core.ImageResources.Add_8x8;
				text = Properties.Resources.ActivityService_GetChangeLogInformation_NewToolTip;
			}
			else if (last.XhMode == XHMode.TS_XHMode_man)
			{
				image = Jalbeno.Core.ImageResources.Manual;
				text = Properties.Resources.ActivityService_GetChangeLogInformation_ManualToolTip;
			}
			else
			{
				image = Jalbeno.Core.ImageResources.NotEquals_8x8;
				text = Properties.Resources.ActivityService_GetChangeLogInformation_ChangeToolTip;
			}
			// The tool tip combines the chosen text with that entry's time and details, replacing
			// whatever the caller passed in.
			toolTipText = string.Format(Properties.Resources.ActivityService_GetChangeLogInformation_ToolTipFormat, text, last.CreateAt, last.XHDetails);
		}

		public FontStyle GetFontStyle(ts_DataActivityStatus status, bool isPublic)
		{
			return GetFontStyleImp(status, isPublic);
		}

		/// <summary>
		/// Status style plus bold for public activities: an optional public activity is italic and
		/// bold, while a canceled non-public one is only struck out.
		/// </summary>
		public static FontStyle GetFontStyleImp(ts_DataActivityStatus status, bool isPublic)
		{

			var result = GetStatusStyleImp(status);

			if (isPublic)
				result |= FontStyle.Bold;

			return result;
		}

		[CanBeNull]
		public ts_DataActivity GetActivity(int activityId)
		{
			// Null when the cache has no activity with this primary key.
			return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivity_C, ts_DataActivity>(activityId);
		}

		/// <summary>
		/// A false result from Delete becomes a failed result with a fixed message; no further
		/// reason is passed on.
		/// </summary>
		public OperationResult DeleteActivity(ts_DataActivity activity)
		{
			if (!activity.Delete())
			{
				return OperationResult.Failed(Properties.Resources.ActivityService_DeleteActivity_Failed);
			}

			return OperationResult.Succeeded();
		}

		/// <summary>
		/// Saves the given activity and notifies the persons of interests. Returns the operation result.
		/// </summary>
		/// <param name="activity">The activity to save.</param>
		/// <returns>The operation result.</returns>
		[NotNull]
		public OperationResult<ActivityChanges> SaveActivity(ts_DataActivity activity)
		{
			// message stays empty, so a failed save reports only the save's own text.
			var message = string.Empty;
			var notifyPlaningManager = false;
			var notifyRequester = false;
			var oldActivityChange = activity.ActivityChanges;
			var success = false;

			// Permission, notification and timetable steps run only for a dirty activity; a clean
			// one goes straight to Save.
			if (activity.IsDirty)
			{
				var isActivityWriteable = m_userService.IsActivityWritable(activity);
				// Saving is also allowed when only the subscriptions are writable and the details
				// are dirty, so a user without full rights can still save subscription changes.
				if (!isActivityWriteable && !(m_userService.IsActivitySubscriptionsWritable(activity) && activity.AuffDetails != null && activity.AuffDetails.IsDirty))
				{
					return OperationResult.Failed<ActivityChanges>(Properties.Resources.ActivityService_SaveActivity_PermissionDenied);
				}
				// Notifications follow a status change or a changed start, end or location: an
				// optional status notifies the requester, and a room reservation status notifies
				// the planning manager.
				if (activity.OldActivityStatus != activity.ActivityStatus || oldActivityChange.IsFlaggedWith(FlagType.Any,
					ActivityChanges.End,
					ActivityChanges.Start,
					ActivityChanges.Location))
				{
					if (activity.ActivityStatus.Status == ts_AuffStatus.optional)
						notifyRequester = true;
					if (activity.ActivityStatus.IsRoomReservationStatus)
						notifyPlaningManager = true;
				}

				// The returned change flags are taken here, before the timetables are applied and
				// the activity is saved.
				oldActivityChange = activity.ActivityChanges;
				// Default journey timetables are added only to a main activity that has none,
				// without deleting existing ones.
				ApplyProductionDefaultJourneyTimetable(activity, false);
			}

			string msg;
			success |= activity.Save(out msg);
			
			if (!success)
				return OperationResult.Failed<ActivityChanges>(message.AddWithSpace(msg));
			
			OperationResult notifyResult = null;

			// The planning manager takes precedence, so at most one notification is sent.
			if (notifyPlaningManager)
			{
				notifyResult = m_activityRequestNotifyingService.NotifyPlaningManager(activity);
			}
			else if (notifyRequester)
			{
				notifyResult = m_activityRequestNotifyingService.NotifyRequester(activity);
			}
			// A failed notification does not undo the save; the result is a partial success with
			// the notification error appended.
			if (notifyResult != null && !notifyResult.Success)
			{
				var resultMsg = Properties.Resources.ActivityService_SaveActivity_NotificationFailed.AddWithSpace(notifyResult.Message);
				return OperationResult.PartiallySucceeded(oldActivityChange, resultMsg);
			}
			return OperationResult.Succeeded(oldActivityChange);
		}

		/// <summary>
		/// Changes the sub activities if necessary.
		/// </summary>
		/// <param name="activity"></param>
		/// <param name="subActivities"></param>
		/// <returns>if something changed.</returns>
		public bool ChangeSubActivities(ts_DataActivity activity, IList<ts_DataActivity> subActivities)
		{
			// Nothing is carried over for an empty list, a new activity or a deleted one. Sub
			// activities are changed in memory only; nothing is saved here.
			if (subActivities.Count == 0 || activity.IsNew) return false;

			var changes = activity.ActivityChanges;

			if (changes.HasFlag(ActivityChanges.Deleted)) return false;

			var activityChanged = false;

			var changedActivities = new List<ts_DataActivity>();
			if (changes.HasFlag(ActivityChanges.Start))
			{
				// diffstart is the shift in minutes: a start moved from 19:00 to 19:30 gives 30,
				// with orgStart 19:00. Sub activities without a countdown that start before the
				// original start move by it, as do countdown ones anchored to the whole event or
				// its beginning.
				var diffstart = (activity.StartTime - activity.OriginalStartTime).Value.TotalMinutes;
				var orgStart = activity.Start.AddMinutes(-diffstart);
				subActivities.Where(c => (c.CreatedByCountDown == null && c.Start < orgStart)
										 || (c.CreatedByCountDown != null &&
											 ((c.CreatedByCountDown.StartPoint == tsCountdownStartPoint.GesamteVeranstaltung) ||
											  (c.CreatedByCountDown.StartPoint == tsCountdownStartPoint.Beginn))))
								 .ForEach(c =>
											  {
											  	c.Start = c.Start.AddMinutes(diffstart);
											  	c.End = c.End.AddMinutes(diffstart);
											  	changedActivities.Add(c);
											  });
				activityChanged = true;
			}

			if (changes.HasFlag(ActivityChanges.End))
			{
				// The end shift moves sub activities without a countdown that end after the
				// original end, and countdown ones anchored to the event end or the end, skipping
				// those already moved by the start shift; an end moved from 22:00 to 21:45 gives
				// -15.
				var diffEnd = (activity.EndTime - activity.OriginalEndTime).Value.TotalMinutes;
				var orgEnd = activity.End.AddMinutes(-diffEnd);
				subActivities.Where(c => !changedActivities.Contains(c)
										 && ((c.CreatedByCountDown == null && c.End > orgEnd)
												|| (c.CreatedByCountDown != null &&
												((c.CreatedByCountDown.StartPoint == tsCountdownStartPoint.VeranstaltungsEnde) ||
													 (c.CreatedByCountDown.StartPoint == tsCountdownStartPoint.Ende))))).ForEach(c =>
																																  {
																																  	c.Start = c.Start.AddMinutes(diffEnd);
																																  	c.End = c.End.AddMinutes(diffEnd);
                                                                                                                                  });
				activityChanged = true;
			}

			if (changes.HasFlag(ActivityChanges.DateTime))
			{
				// Dates shift only when the activity has countdowns and a known original date;
				// then every sub activity moves by the same difference in days, so moving two days
				// later adds 2.
				if (activity.Countdowns.Count > 0 && activity.OriginalDate != null)
				{
					var dateDiff = (activity.Date - activity.OriginalDate ?? TimeSpan.Zero).TotalDays;
					subActivities.ForEach(c => c.Date = c.Date.AddDays(dateDiff));
					activityChanged = true;
				}
			}

			if (changes.HasFlag(ActivityChanges.Location))
			{
				// Only sub activities still on the main activity's original stage follow it to the
				// new one.
				var stage = activity.OriginalStage;
				subActivities.Where(c => c.Stage == stage).ForEach(c => c.Stage = activity.Stage);
				activityChanged = true;
			}

			// Only sub activities that share the old status, or below the old variant, follow the
			// main activity's new value.
			if (changes.HasFlag(ActivityChanges.ActivityStatus) && activity.OldActivityStatus != null)
			{
				subActivities.Where(c => c.ActivityStatus == activity.OldActivityStatus).ForEach(c => c.ActivityStatus = activity.ActivityStatus);
				activityChanged = true;
			}

			if (changes.HasFlag(ActivityChanges.ActivityVariant) && activity.OldVariant != null)
			{
				subActivities.Where(c => c.Variant == activity.OldVariant).ForEach(c => c.Variant = activity.Variant);
				activityChanged = true;
			}

			// Secrecy is copied to every sub activity without condition.
			if (changes.HasFlag(ActivityChanges.Secret))
			{
				var isSecret = activity.IsSecret;
				subActivities.ForEach(c => c.IsSecret = isSecret);
				activityChanged = true;
			}

			// True when any handled flag is set, even if no sub activity matched a filter.
			return activityChanged;
		}

		#region CastMerge

		/// <summary>
		/// Each delete check takes over the messages of an existing cast check for the same entry,
		/// and that check is removed, so one entry never shows up twice; delete checks without a
		/// match are simply added. Only objects whose runtime type is exactly
		/// CheckObject&lt;ts_DataCast&gt; are matched.
		/// </summary>
		public void AddAndMergeDeletedCast(CheckObject<ts_DataActivity> check, List<CheckObject<ts_DataCast>> deleteCastChecks)
		{
			var castChecks = check.CheckObjects.Where(c => c.GetType() == typeof(CheckObject<ts_DataCast>)).OfType<CheckObject<ts_DataCast>>().ToList();

			foreach (var castCheck in deleteCastChecks)
			{
				var equalCastCheck = castChecks.FirstOrDefault(a => a.Data == castCheck.Data);
				if (equalCastCheck != null)
				{
					castCheck.Messages.AddRange(equalCastCheck.Messages);
					check.CheckObjects.Remove(equalCastCheck);
				}
				check.CheckObjects.Add(castCheck);
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Explicit interface member exposing the private activity check factory.
		/// </summary>
		CheckObject<ts_DataActivity> IActivityService.GetActivityCheckObject(ts_DataActivity activity)
		{
			return GetActivityCheckObject(activity);
		}
		#endregion
		#region Events


		/// <summary>
		/// Deletes the cast entry and then removes it from its activity's cast list.
		/// </summary>
		private bool CastDeleteChkOnPerformApply(object sender, PerformActionEventArgs<ts_DataCast> performActionEventArgs)
		{
			var cast = performActionEventArgs.Data;
			cast.Delete();
			performActionEventArgs.Data.Activity.Cast.Remove(performActionEventArgs.Data);

			return true;
		}

		#endregion

		#region ContextMenu-Actions
		/// <summary>
		/// With the filter button off, season and owner groups are passed as null and WithInactive
		/// is false; with it on, both filters apply and WithInactive is true. Only the four listed
		/// production types are loaded.
		/// </summary>
		public IList<ts_DataProduction> GetPossibleProductions(ts_DataSeason season, IList<ts_DataOwnerGroup> groups, bool filterButtonChecked)
		{
			var useSeasonFilter = filterButtonChecked ? season : null;
			var useOwnerGroupFilter = filterButtonChecked ? groups : null;
			var productionList = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
			{
				Season = useSeasonFilter,
				OwnerGroups = useOwnerGroupFilter,
				ProductionTypes = new List<ProductionType> { ProductionType.Produktion, ProductionType.FreieEintragung, ProductionType.Gastspiel, ProductionType.Wiederaufnahme },
				WithInactive = filterButtonChecked
			});
			return productionList;
		}

		#endregion
		#endregion

		#region Timetable

		/// <summary>
		/// Only main activities are processed. The activity and any given sub activities each
		/// receive copies, unsaved and sorted by date, of the production's default timetables when
		/// they have none.
		/// </summary>
		private void ApplyProductionDefaultJourneyTimetable(ts_DataActivity activity, bool resetJourneyTimetables, IList<ts_DataActivity> subactivities = null)
		{
			if (!activity.ActivityType.IsMainActivityType) return;

			var checkActivities = new List<ts_DataActivity> { activity };

			if (subactivities != null) checkActivities.AddRange(subactivities);

			checkActivities.ForEach(act =>
			{
				// With reset, every existing timetable is deleted before the empty test below.
				if (resetJourneyTimetables)
					foreach (var jt in act.JourneyTimetables)
						jt.Delete();

				if (act.JourneyTimetables.Count == 0)
				{
					var existingTimetables = new List<ts_DataJourneyTimetable>();

					if (subactivities != null && subactivities.Count > 0) existingTimetables.AddRange(subactivities.SelectMany(subact => subact.JourneyTimetables));

					IList<ts_DataJourneyTimetable> defaultList = act.Production.JourneyTimetableListSortedByDate;
					foreach (var jtt in defaultList)
					{
						// A default whose definition a sub activity already holds is not copied
						// again: if sub activities hold the second default's definition, only the
						// first and third are added.
						if (existingTimetables.Any(jt => jt.JourneyTimetableDefinition == jtt.JourneyTimetableDefinition))
							continue;

						act.JourneyTimetables.Add(jtt.CopyWithoutSave());
					}
				}
			});

		}
		#endregion
	}
}
