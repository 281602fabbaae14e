/*
 * Creates, copies, deletes, cancels and checks cast records, each of which ties a person to a role
 * in an activity. New casts come from NewCast, which takes a fresh record from the data cache and
 * gives it the first cast status; callers then add it to the activity's Cast list. The checks
 * collect per-cast message lists from unavailable person statuses, overlaps, rest periods, daily
 * working time and permission errors. GetCheckObjects turns those lists into CheckObject items
 * whose apply and reject handlers save, roll back, delete or cancel casts. Deletions,
 * cancellations with logging and saved changes are reported to the history service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Artistic;
using Jalbeno.Core.History;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Service für ts_DataCast
    /// </summary>
    [UsedImplicitly]
    public partial class CastService : ICastService
    {
        /// <summary>
        /// Read only by GetShiftCount, as the source of a department's shift count for casts
        /// without their own CreditableValue.
        /// </summary>
        private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;

        /// <summary>
        /// Receives a Deleted entry from DeleteCast and from Cancel(cast, true), and a New or
        /// Alteration entry from ChangeAndSaveCast.
        /// </summary>
        private readonly IHistoryService m_historyService;


        /// <summary>
        /// The connection is read when Value is first accessed, not when the service is
        /// constructed.
        /// </summary>
        private readonly Lazy<ts_DataCast_C> m_lazyCastDAL = new Lazy<ts_DataCast_C>(() => new ts_DataCast_C(DataClasses.Global.ts_evt.aktConnection));

        /// <summary>
        /// Only stores the two services; no data is loaded here.
        /// </summary>
        public CastService(IActivityDepartmentInformationService activityDepartmentInformationService, IHistoryService historyService)
        {
            m_activityDepartmentInformationService = activityDepartmentInformationService;
            m_historyService = historyService;
        }

        /// <summary>
        /// The item text has three forms. Countdown mode gives times, activity type name, person
        /// and role. Otherwise, when the activity type uses setup times and mask times are set, it
        /// gives person, role and times. In every other case it gives only "person (role)". The
        /// item starts with an empty message list and uses the resource texts for its true and
        /// false captions.
        /// </summary>
        public CheckObject<ts_DataCast> CreateNewCheckObject(ts_DataCast cast, bool withCountDownActivityDescription, bool isChecked)
        {
            string text;
            if (withCountDownActivityDescription)
            {
                text = $"{cast.GetTimesWithOffsetPrettyString(false)} {cast.Activity.ActivityType.Name}: {cast.Person.Fullname} ({cast.Role.ShortName})";
            }
            else if (cast.Activity.ActivityType.UseSetupTimes && (cast.StartMaskTimeMinutes != null || cast.EndMaskTimeMinutes != 0))
            {
                // Reached only when the activity type uses setup times and either
                // StartMaskTimeMinutes is not null or EndMaskTimeMinutes is nonzero.
                text = $"{cast.Person.Fullname} ({cast.Role.ShortName}) - {cast.GetTimesWithOffsetPrettyString(false)}";
            }
            else
            {
                text = cast.Person.Fullname + " (" + cast.Role.ShortName + ")";
            }

            return new CheckObject<ts_DataCast>(cast, text, isChecked, new List<Message>(), Resources.CastService_CreateNewCheckObject_TrueText, Resources.CastService_CreateNewCheckObject_FalseText);
        }

        /// <summary>
        /// Löscht den angegebenen Besetzungsdatensatz
        /// Wird ein Besetzungsdatensatz gelöscht, der mit einer Abwesenheit verknüpft ist,
        /// dann wird diejenige Abwesenheit gelöscht.
        /// </summary>
        /// <param name="cast">Zu löschende Besetzung</param>
        /// <returns>boolean wert</returns>
        public bool DeleteCast(ts_DataCast cast, string historyNote = null)
        {
            // The history entry is written before Delete runs, and the method then returns
            // whatever Delete returns.
            if (cast.CanDelete())
            {
                m_historyService.LogCastChanges(XHMode.Deleted, cast, null, historyNote);
                return cast.Delete();
            }

            // A cast that CanDelete rejects is cancelled instead: it is flagged, saved if it is
            // not new, and logged as Deleted. The caller still gets true, although the record
            // remains.
            Cancel(cast);
            return true;
        }


        /// <summary>
        /// Unlocked casts that the basic cast does not lock are deleted at once; only the others
        /// come back as check objects. Example: three casts, one of them locked. Two are deleted
        /// immediately and one item is returned, unchecked, because isChecked is based on the full
        /// list count of 3 unless defaultChecked is given.
        /// </summary>
        public IList<ICheckObjects> DeleteCast(IList<ts_DataCast> castList, string historyNote = null, bool? defaultChecked = null, bool allFromTheSameActivityShowPersonName = false)
        {
            // A single cast is ticked for deletion by default, several are not.
            bool isChecked = defaultChecked ?? castList.Count == 1;
            List<ICheckObjects> result = new List<ICheckObjects>();
            foreach (ts_DataCast cast in castList)
            {
                // Locked cast is not deleted but returned with its message, to be deleted on apply.
                if (!cast.IsLocked && !IsPersonLockedByBasicCast(cast))
                {
                    // The return value is ignored. A cast that cannot be deleted is cancelled
                    // inside the single-cast overload.
                    DeleteCast(cast, historyNote);
                    continue;
                }

                // The item text comes from GetDeleteMessage, in its short or full form.
                CheckObject<ts_DataCast> check = new CheckObject<ts_DataCast>(cast, GetDeleteMessage(cast, allFromTheSameActivityShowPersonName), isChecked);
                check.AddWarning(Resources.CastService_DeleteCast_CanNotDeleteCastMessage);
                // Applying the item later calls the single-cast DeleteCast with the captured
                // historyNote. That path does not test the lock again.
                check.PerformApply += (sender, e) => DeleteCast(e.Data, historyNote);
                result.Add(check);
            }

            return result;
        }

        /// <summary>
        /// The position is derived from the largest CastOrderIndex of the same role in this
        /// activity, cancelled casts included. Example: indices 1 and 3 give 4, and no cast of the
        /// role gives 1. Casts of other roles do not count.
        /// </summary>
        public ts_DataCast CreateNewCast([NotNull] ts_DataActivity activity, [NotNull] ts_DataRole role)
        {
            // The new slot comes after the role's cast already in the activity.
            ts_DataCast cast = NewCast(activity, role, activity.Cast.Where(n => n.RoleId == role.RoleId).Select(n => (int)n.CastOrderIndex).DefaultIfEmpty(0).Max() + 1);
            // Adding the cast to activity.Cast at once means a following call for the same role
            // sees it and picks the next index.
            activity.Cast.Add(cast);
            return cast;
        }

        /// <summary>
        /// Start, end and isLocked are set only when given, so otherwise the values from the data
        /// cache stay. The cast is added to the activity's Cast list before it is returned.
        /// </summary>
        public ts_DataCast CreateNewCast([NotNull] ts_DataActivity activity, [NotNull] ts_DataRole role, [NotNull] ts_DataPerson person, int pos, DateTime? start, DateTime? end, [CanBeNull] ts_DataContract contract = null, double? shiftCount = null, bool? isLocked = null)
        {
            ts_DataCast cast = NewCast(activity, role, pos);
            cast.Person = person;
            if (start.HasValue)
            {
                cast.Start = start.Value;
            }

            if (end.HasValue)
            {
                cast.End = end.Value;
            }

            // Unlike start, end and isLocked, the contract id and shift count are always assigned.
            // Leaving them out sets them to null.
            cast.ContractId = contract?.ContractId;
            cast.CreditableValue = shiftCount;
            if (isLocked.HasValue)
            {
                cast.IsLocked = isLocked.Value;
            }

            activity.Cast.Add(cast);
            return cast;
        }

        /// <summary>
        /// Sets the activity, role and order index but does not add the cast to activity.Cast;
        /// every caller does that itself. In the default unchecked context, a pos outside the short
        /// range wraps when narrowed.
        /// </summary>
        private static ts_DataCast NewCast(ts_DataActivity activity, ts_DataRole role, int pos)
        {
            ts_DataCast cast = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataCast_C, ts_DataCast>();
            cast.Activity = activity;
            cast.Role = role;
            cast.CastOrderIndex = (short)pos;
            // The new cast takes the first status of the master data (by sort order).
            ts_DataCastStatus status = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataCastStatus_C, ts_DataCastStatus>().OrderBy(n => n.Sort).FirstOrDefault();
            // Without any cast status master data, CastStatusID and IsSecret keep whatever the
            // data cache put into the new record.
            if (status != null)
            {
                cast.CastStatusID = status.CastStatusId;
                cast.IsSecret = status.DefaultSecretState;
            }

            return cast;
        }

        /// <summary>
        /// Example: when the role is not locked for the season, the result is false for every
        /// person. When it is locked, the result is false only if the role's basic cast holds this
        /// person with a period containing the activity date, and true otherwise.
        /// </summary>
        public bool IsPersonLockedInRole([NotNull] ts_DataRole role, [NotNull] ts_DataPerson person, [NotNull] ts_DataActivity activity)
        {
            // A role locked for the season may be cast only with the persons of its basic cast at the date.
            if (!ts_DataRole_Season.IsRoleLocked(role))
            {
                return false;
            }

            return !role.BasicCast.Any(n => n.PersonId == person.PersonId && n.Period.ContainsDate(activity.Date));
        }

        /// <summary>
        /// Times come from this activity plus the countdown role's offsets. Example: activity
        /// 10:00–12:00 with offsets -30 and +15 gives 09:30–12:15. Order index and contract are
        /// taken from the source cast, and the shift count is left null.
        /// </summary>
        public List<ts_DataCast> AddCastByCountDown([NotNull] ts_DataActivity activity, [NotNull] ts_DataCountDown countDown)
        {
            // The cast of the countdown's roles in the main activity is taken over, with the role offsets.
            ts_DataActivity mainActivity = activity.ParentActivity ?? activity;
            List<ts_DataCast> result = new List<ts_DataCast>();
            foreach (ts_DataCountDownRoles countdownRole in countDown.CountDownRoles)
            {
                // ToList takes a snapshot. When the activity has no parent, source and target are
                // the same activity, and CreateNewCast adds to its Cast list inside this loop.
                foreach (ts_DataCast cast in mainActivity.GetCastWithoutCanceled().Where(n => n.RoleId == countdownRole.RoleId).ToList())
                {
                    // A person who already has a non-cancelled cast in this role here is skipped.
                    // That includes casts added earlier in this same loop.
                    if (activity.Cast.Any(n => n.RoleId == cast.RoleId && n.PersonId == cast.PersonId && !n.IsCanceled))
                    {
                        continue;
                    }

                    result.Add(CreateNewCast(activity, cast.Role, cast.Person, cast.CastOrderIndex, activity.Start.AddMinutes(countdownRole.StartOffsetMinutes), activity.End.AddMinutes(countdownRole.EndOffsetMinutes), cast.Contract));
                }
            }

            return result;
        }

        public bool WinsQualificationBonus([NotNull] ts_DataRole role, [NotNull] ts_DataContract contract)
        {
            // The bonus goes to a contract whose person holds one of the qualifications the role asks for.
            HashSet<ts_DataQualification> roleQualifications = role.QualificationSet;
            // A role with no qualifications never gives a bonus. Otherwise one matching person
            // qualification on the contract is enough.
            return roleQualifications.Count > 0 && contract.PersonQualifications.Any(n => roleQualifications.Contains(n.Qualification));
        }

        /// <summary>
        /// The short form names only the person and role. The full form names title, start, role,
        /// activity type, stage and times, for lists that mix activities.
        /// </summary>
        private string GetDeleteMessage(ts_DataCast cast, bool allFromTheSameActivityShowPersonName = false)
        {
            if (allFromTheSameActivityShowPersonName)
            {
                return string.Format(Resources.DeleteBasicCastDeleteCastPersonName, cast.Person.Fullname, cast.Role.ShortName);
            }

            return string.Format(
                Resources.DeleteBasicCastDeleteCast,
                cast.Activity.Title,
                cast.StartWithOffset,
                cast.Role.ShortName,
                cast.Activity.ActivityType.ShortName,
                cast.Activity.Stage.ShortName,
                cast.GetTimesWithOffsetPrettyString(false));
        }

        /// <summary>
        /// Each cast is matched against the person statuses of the same person whose period fully
        /// overlaps the cast period with offsets. Each hit adds one Recommended message, flagged
        /// with isWarning. Casts without hits are left out of the result. Example: two overlapping
        /// holiday entries give two messages for that cast.
        /// </summary>
        private Dictionary<ts_DataCast, IList<Message>> GetUnsavableCastsByHoliday(IList<ts_DataCast> casts, IList<ts_DataPersStatus> statusSource, bool isWarning)
        {
            Dictionary<ts_DataCast, IList<Message>> retVal = new Dictionary<ts_DataCast, IList<Message>>();
            foreach (ts_DataCast cast in casts)
            {
                List<ts_DataPersStatus> status = statusSource.Where(s => s.Period.OverlapsWith(cast.PeriodWithOffsets, PeriodComparisonType.FULL) && s.PersonId == cast.PersonId).ToList();
                if (status.Count != 0)
                {
                    IList<Message> messages;
                    // TryGetValue lets a cast that appears twice in the input add to the same
                    // message list, so Add does not throw on the duplicate.
                    if (!retVal.TryGetValue(cast, out messages))
                    {
                        messages = new List<Message>();
                        retVal.Add(cast, messages);
                    }

                    foreach (ts_DataPersStatus item in status)
                    {
                        messages.Add(
                            new Message(MessageType.Recommended, isWarning,
                                string.Format(Resources.CastService_CastOverlappingWithHoliday, item.DisplayPeriod, item.StatusTyp.Name, item.StatusStatus.ConvertToString())));
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// The first matching rule returns a single message. Parent and sub-activity pairs return
        /// nothing. Within the same activity, only a direct overlap is reported. Across activities
        /// the checks run in order: direct overlap, then travel-time overlap, then rest period,
        /// which depends on whether the activity dates differ. The flags in checkRestPeriods can
        /// silence each stage, and a silenced stage ends the check with null.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired]
        public Message? CheckCastOverlapping(ts_DataCast cast, ts_DataCast castOver, bool isWarning, bool checkSameActivity, OverlappingCheckTypes checkRestPeriods = OverlappingCheckTypes.All)
        {
            // Only one level is compared: an activity and its direct parent.
            if (cast.Activity.ParentActivity == castOver.Activity || castOver.Activity.ParentActivity == cast.Activity)
            {
                return null;
            }

            // After this block the method always returns for the same activity, so rest periods
            // are never checked inside one activity. A cast compared with itself (same CastId)
            // gives null.
            if (cast.ActivityId == castOver.ActivityId)
            {
                if (checkSameActivity && cast.CastId != castOver.CastId)
                {
                    if (castOver.PeriodWithOffsets.OverlapsWith(cast.PeriodWithOffsets, PeriodComparisonType.FULL))
                    {
                        Message message = new Message(
                            MessageType.RequiredFieldsMissing,
                            true,
                            string.Format(Resources.CastService_CastIsOverlappingWithCastOfSameActivity, cast.Activity.ActivityType.ShortName, castOver.Role.ShortName));
                        return message;
                    }
                }
                return null;
            }

            if (castOver.PeriodWithOffsets.OverlapsWith(cast.PeriodWithOffsets, PeriodComparisonType.FULL))
            {
                // When the casts overlap outright but WholeDay is not flagged, the method stops
                // here. It does not go on to the travel or rest checks.
                if (!checkRestPeriods.IsFlaggedWith(OverlappingCheckTypes.WholeDay))
                {
                    return null;
                }

                Message message = new Message(
                    MessageType.Recommended,
                    isWarning,
                    string.Format(
                        Resources.CastService_CastIsOverlappingWithCastOfOtherActivity,
                        castOver.StartWithOffset,
                        castOver.GetTimesWithOffsetPrettyString(false),
                        castOver.Activity.ActivityType.ShortName,
                        castOver.Activity.Stage.ShortName,
                        castOver.Activity.Title,
                        castOver.Role.ShortName));
                return message;
            }

            // Travel time counts only when the two activities are at different locations and at
            // least one of them is on a tour performance stage.
            bool includesTravelTimes = cast.Activity.LocationId != castOver.Activity.LocationId
                                       && (cast.Activity.Stage.IsTourPerformanceStage || castOver.Activity.Stage.IsTourPerformanceStage);

            if (includesTravelTimes && castOver.PeriodWithTravelTime.OverlapsWith(cast.PeriodWithTravelTime, PeriodComparisonType.FULL))
            {
                if (!checkRestPeriods.IsFlaggedWith(OverlappingCheckTypes.WholeDay))
                {
                    return null;
                }

                Message message = new Message(
                    MessageType.RequiredFieldsMissing,
                    true,
                    string.Format(
                        Resources.CastService_CastServiceCastOverlapping_TimeOfTravel,
                        castOver.GetTimesWithOffsetPrettyString(true),
                        castOver.Activity.ActivityType.ShortName,
                        castOver.Activity.Title,
                        castOver.Activity.Stage.ShortName));
                return message;
            }

            ts_DataCast earliestCast;
            ts_DataCast lastCast;

            // Ordering is by StartWithOffset. On equal starts, cast is treated as the earlier one.
            if (cast.StartWithOffset > castOver.StartWithOffset)
            {
                earliestCast = castOver;
                lastCast = cast;
            }
            else
            {
                earliestCast = cast;
                lastCast = castOver;
            }

            TimeSpan time;

            // The comparison uses the activities' dates, not the cast times, so a cast running
            // past midnight still belongs to its activity's date.
            if (earliestCast.Activity.Date != lastCast.Activity.Date)
            {
                if (!checkRestPeriods.IsFlaggedWith(OverlappingCheckTypes.Night)) {
                    return null;
                }
                time = DispoTools.NightRestPeriod;
            }
            else
            {
                if (!checkRestPeriods.IsFlaggedWith(OverlappingCheckTypes.SameDay))
                {
                    return null;
                }

                // The tour check looks at castOver's stage whichever cast starts first. The
                // performance check looks at whichever cast starts later.
                if (castOver.Activity.Stage.IsTourPerformanceStage)
                {
                    time = DispoTools.RestPeriodBeforeTourPerformance;
                }
                else if (lastCast.Activity.ActivityType.IsPublic)
                {
                    time = DispoTools.RestPeriodBeforePerformance;
                }
                else
                {
                    time = DispoTools.RestPeriodBeforeRehearsal;
                }
            }

            // The two-argument OverlapsWith is given the chosen rest time. The message begins with
            // that time formatted as hh:mm; for example, an eleven-hour rest prints as 11:00h.
            if (earliestCast.PeriodWithOffsets.OverlapsWith(lastCast.PeriodWithOffsets, time))
            {
                Message message = new Message(
                    MessageType.RequiredFieldsMissing,
                    true,
                    string.Format(
                        time.ToString("hh\\:mm") + "h " + Resources.ActivityService_ChkeckCastOverlapping_SleepOverlapping,
                        castOver.GetTimesWithOffsetPrettyString(false),
                        castOver.Activity.ActivityType.ShortName,
                        castOver.Activity.Title,
                        castOver.Activity.Stage.ShortName));
                return message;
            }

            // This repeats the rest check on the periods including travel time, for pairs where
            // travel time counts.
            if (includesTravelTimes && earliestCast.PeriodWithTravelTime.OverlapsWith(lastCast.PeriodWithTravelTime, time))
            {
                Message message = new Message(MessageType.RequiredFieldsMissing, true, $"{time.ToString("hh\\:mm")}h " + $"Ruhezeitüberschneidung aufgrund der Fahrzeit: {castOver.GetTimesWithOffsetPrettyString(true)} {castOver.Activity.ActivityType.ShortName} {castOver.Activity.Title} ({castOver.Activity.Stage.ShortName})");
                return message;
            }

            return null;
        }

        /// <summary>
        /// Range casts are grouped by person once. Each checked cast then runs the daily
        /// working-time check and a pairwise CheckCastOverlapping against every cast of the same
        /// person. If the range holds the checked cast itself, the same-activity rule returns
        /// nothing for that pair.
        /// </summary>
        private Dictionary<ts_DataCast, IList<Message>> GetUnsavableCastsByOverlapsingCasts(IList<ts_DataCast> casts, IList<ts_DataCast> castInTimeRange, bool isWarning, bool checkSameActivity)
        {
            Dictionary<ts_DataCast, IList<Message>> retVal = new Dictionary<ts_DataCast, IList<Message>>();
            Dictionary<int, List<ts_DataCast>> castInTimeRangeByPerson = castInTimeRange.GroupBy(n => n.PersonId).ToDictionary(n => n.Key, n => n.ToList());

            foreach (ts_DataCast cast in casts)
            {
                if (castInTimeRangeByPerson.TryGetValue(cast.PersonId, out List<ts_DataCast> overCastList))
                {
                    // Prüfung max Arbeitszeit pro Tag
                    CheckMaxDailyWorkingTime(cast, overCastList, retVal);

                    foreach (ts_DataCast castOver in overCastList)
                    {
                        Message? newMessage = CheckCastOverlapping(cast, castOver, isWarning, checkSameActivity);

                        if (newMessage != null)
                        {
                            AddWarningToDictionary(retVal, cast, newMessage.Value);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// A maximum of zero or less turns the check off. Only casts on the same activity date in
        /// other activities count, and for each such activity only the first cast's duration in
        /// list order is added. Example: maximum 600 min, own cast 240 min, another activity with
        /// casts of 300 and 120 min listed in that order. That gives 240 + 300 = 540, so no
        /// message. The message is Recommended and not marked as a warning.
        /// </summary>
        private void CheckMaxDailyWorkingTime(ts_DataCast cast, List<ts_DataCast> overCastList, Dictionary<ts_DataCast, IList<Message>> retVal)
        {
            // Casting to int drops fractional minutes; the comparison below uses the unrounded
            // TimeSpan.
            int maxDailyWorkingTime = (int)DispoTools.MaxDailyWorkingTime.TotalMinutes;
            if (maxDailyWorkingTime > 0)
            {
                DateTime castDate = cast.Activity.Date;
                double workingTime = (from n in overCastList where n.Activity.Date == castDate && cast.ActivityId != n.ActivityId group n by n.Activity into grouped select grouped.First().PeriodWithOffsets.GetTimeSpan().TotalMinutes).Sum();
                workingTime += cast.PeriodWithOffsets.GetTimeSpan().TotalMinutes;
                if (workingTime > DispoTools.MaxDailyWorkingTime.TotalMinutes)
                {
                    Message maxDailyWorkingTimeMessage = new Message(MessageType.Recommended, false, $"Maximale Arbeitszeit pro Tag überschritten! Es wurden {workingTime.ToHourString()}h gearbeitet, der Maximalwert ist {maxDailyWorkingTime.ToHourString()}h.");
                    AddWarningToDictionary(retVal, cast, maxDailyWorkingTimeMessage);
                }
            }
        }

        /// <summary>
        /// Creates the cast's message list on its first message and appends every later message to
        /// it.
        /// </summary>
        private void AddWarningToDictionary(Dictionary<ts_DataCast, IList<Message>> existing, ts_DataCast cast, Message message)
        {
            if (!existing.TryGetValue(cast, out IList<Message> messages))
            {
                messages = new List<Message>(1);
                existing.Add(cast, messages);
            }

            messages.Add(message);
        }

        /// <summary>
        /// Cancelled casts are dropped before anything else. An empty remainder returns an empty
        /// dictionary without querying the database. Otherwise the time span of the remaining casts
        /// is found, the persons' casts and unavailable statuses in that span are loaded, and the
        /// list-based overload does the checking.
        /// </summary>
        [NotNull]
        public Dictionary<ts_DataCast, IList<Message>> GetUnsavableCasts(IEnumerable<ts_DataCast> casts, [CanBeNull] IList<ts_DataActivity> activitiesInTimeRange, bool isWarning, bool checkSameActivity)
        {
            IList<ts_DataCast> list = casts.Where(n => !n.IsCanceled).ToList();
            // maxDateTime starts at the end of BaseDatePeriod and falls to the earliest
            // StartWithOffset. minDateTime starts at its start and rises to the latest
            // EndWithOffset. Despite the names, they end up as start and end. Example: day 1
            // 18:00–22:00 and day 2 09:00–13:00 give day 1 to day 2.
            DateTime maxDateTime = ts_DateTime.BaseDatePeriod.End;
            DateTime minDateTime = ts_DateTime.BaseDatePeriod.Start;
            if (list.Count == 0)
            {
                return new Dictionary<ts_DataCast, IList<Message>>();
            }

            foreach (ts_DataCast cast in list)
            {
                if (cast.StartWithOffset < maxDateTime)
                {
                    maxDateTime = cast.StartWithOffset;
                }

                if (cast.EndWithOffset > minDateTime)
                {
                    minDateTime = cast.EndWithOffset;
                }
            }

            Zeitraum period = new Zeitraum(maxDateTime.Date, minDateTime.Date);
            // The string is built from the casts' PersonIds, although it is named castIdString.
            string castIdString = list.JoinIdString(n => n.PersonId);

            CastFilter filter = new CastFilter
            {
                Activities = activitiesInTimeRange,
                PersonIds = castIdString,
                WithCanceledCast = false,
                WithCover = true,
                PreloadRoles = true
            };

            // Only without given activities is the period widened by one day each side, so casts
            // on neighbouring days, which the night rest check compares, are loaded. The status
            // filter keeps the unwidened period.
            if (activitiesInTimeRange == null)
            {
                filter.Period = new Zeitraum(period.Start.AddDays(-1), period.End.AddDays(1));
            }

            ts_DataCast_C castDal = new ts_DataCast_C(DataClasses.Global.ts_evt.aktConnection, filter);

            PersStatusFilter persStatusFilter = new PersStatusFilter
            {
                Period = period,
                PersIds = castIdString,
                AvailableStatus = AvailableStatus.Unavailable
            };

            ts_DataPersStatus_C persStatusDal = new ts_DataPersStatus_C(DataClasses.Global.ts_evt.aktConnection, persStatusFilter);

            // Both data access objects are passed where lists are expected, so their loaded rows
            // become the comparison set.
            return GetUnsavableCasts(list, castDal, persStatusDal, isWarning, checkSameActivity);
        }

        /// <summary>
        /// Messages per cast come in a fixed order: unavailable-status messages first, then overlap
        /// and working-time messages, then a FatalError for an empty person or a permission error.
        /// The first dictionary is reused as the result.
        /// </summary>
        public Dictionary<ts_DataCast, IList<Message>> GetUnsavableCasts(
            IList<ts_DataCast> casts,
            IList<ts_DataCast> castInTimeRange,
            IList<ts_DataPersStatus> statusInTimeRange,
            bool isWarning,
            bool checkSameActivity)
        {
            Dictionary<ts_DataCast, IList<Message>> retVal = GetUnsavableCastsByHoliday(casts, statusInTimeRange, isWarning);

            foreach (KeyValuePair<ts_DataCast, IList<Message>> cast in GetUnsavableCastsByOverlapsingCasts(casts, castInTimeRange, isWarning, checkSameActivity))
            {
                IList<Message> messages;
                if (!retVal.TryGetValue(cast.Key, out messages))
                {
                    messages = new List<Message>();
                    retVal.Add(cast.Key, messages);
                }

                foreach (Message message in cast.Value)
                {
                    messages.Add(message);
                }
            }

            // Both conditions add the same resource message.
            foreach (ts_DataCast cast in casts.Where(n => n.HasEmptyPersonError() || n.HasPermissionError()))
            {
                IList<Message> messages;
                if (!retVal.TryGetValue(cast, out messages))
                {
                    messages = new List<Message>();
                    retVal.Add(cast, messages);
                }

                messages.Add(new Message(MessageType.FatalError, false, Resources.CastService_NoPermissionWriteSecretCastMessage));
            }

            return retVal;
        }

        /// <summary>
        /// Only performance activities are checked, and the count includes the cast being checked.
        /// Example: limit 10 with 11 scheduled makes the inner check true; the count becomes 12 and
        /// the message shows 10 and 12. With 10 scheduled the inner check is false, so no message.
        /// </summary>
        private Dictionary<ts_DataCast, IList<Message>> GetUnsavableCastsByContract(IEnumerable<ts_DataCast> casts)
        {
            Dictionary<ts_DataCast, IList<Message>> retVal = new Dictionary<ts_DataCast, IList<Message>>();

            foreach (ts_DataCast cast in casts.Where(n => n.Activity.ActivityType.IsPerformance))
            {
                if (CheckContractedAndRealPerformanceCount(cast, out int limit, out int countPerformances))
                {
                    countPerformances++;

                    if (limit < countPerformances)
                    {
                        // A cast appearing twice in casts would make Add throw.
                        retVal.Add(cast, new List<Message> { new Message(MessageType.Recommended, true, string.Format(Resources.CastService_GetUnsavableCastsByContract_MessageFormat, limit, countPerformances)) });
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// converts a Dictionary of casts and messages to a list of CheckedListBoxIitems
        /// </summary>
        /// <param name="casts">casts to convert</param>
        /// <param name="itemtextFunc">function to get item-text from cast</param>
        public IEnumerable<ICheckObjects> GetCheckObjects(Dictionary<ts_DataCast, IList<Message>> casts, Func<ts_DataCast, string> itemtextFunc)
        {
            List<ICheckObjects> retVal = new List<ICheckObjects>();

            foreach (KeyValuePair<ts_DataCast, IList<Message>> cast in casts)
            {
                // Items start checked, and Messages is the same list instance as the dictionary
                // value. Rejecting an item rolls back an unlocked, changed cast.
                CheckObject<ts_DataCast> newItem = new CheckObject<ts_DataCast>(cast.Key, itemtextFunc(cast.Key), true) { Messages = cast.Value };
                newItem.PerformReject += co_PerformReject;

                // Any Recommended or FatalError message unchecks the item, so it must be ticked by
                // hand. Other message types leave it checked.
                if (newItem.Messages.Any(m => m.Type == MessageType.Recommended || m.Type == MessageType.FatalError))
                {
                    newItem.Checked = false;
                }

                retVal.Add(newItem);
            }

            return retVal;
        }


        /// <summary>
        /// Locked or unchanged casts are left as they are. The handler always reports success.
        /// </summary>
        private bool co_PerformReject(object sender, PerformActionEventArgs<ts_DataCast> e)
        {
            if (!e.Data.IsLocked && e.Data.IsDirty)
            {
                e.Data.RejectChanges();
            }

            return true;
        }

        /// <summary>
        /// The old cast in Item2 is removed before the new cast's changes are rolled back.
        /// </summary>
        private bool co_PerformRejectWithOldCastDelete(object sender, PerformActionEventArgs<Tuple<ts_DataCast, ts_DataCast>> e)
        {
            if (e.Data.Item2 != null)
            {
                DeleteOrCancelOldCast(e.Data.Item2);
            }

            if (!e.Data.Item1.IsLocked && e.Data.Item1.IsDirty)
            {
                e.Data.Item1.RejectChanges();
            }

            return true;
        }

        /// <summary>
        /// Same name as the single-cast handler, told apart by the tuple event type. This one never
        /// touches the old cast.
        /// </summary>
        private bool co_PerformReject(object sender, PerformActionEventArgs<Tuple<ts_DataCast, ts_DataCast>> e)
        {
            if (!e.Data.Item1.IsLocked && e.Data.Item1.IsDirty)
            {
                e.Data.Item1.RejectChanges();
            }

            return true;
        }

        /// <summary>
        /// converts a Dictionary of casts and messages to a list of CheckedListBoxIitems
        /// </summary>
        /// <param name="casts">casts to convert</param>
        /// <param name="itemtextFunc">function to get item-text from cast</param>
        public IEnumerable<ICheckObjects> GetCheckObjects(Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>> casts, Func<ts_DataCast, string> itemtextFunc, ts_DataPerson oldPerson)
        {
            // Items are ordered by activity start. Each holds the new cast with its old
            // counterpart. Applying saves the new cast and then removes the old one. Rejecting
            // also removes the old cast unless it belongs to a person other than oldPerson.
            List<ICheckObjects> retVal = new List<ICheckObjects>();

            foreach (KeyValuePair<ts_DataCast, Tuple<ts_DataCast, IList<Message>>> cast in casts.OrderBy(n => n.Key.Activity.Start))
            {
                CheckObject<Tuple<ts_DataCast, ts_DataCast>> newItem = new CheckObject<Tuple<ts_DataCast, ts_DataCast>>(new Tuple<ts_DataCast, ts_DataCast>(cast.Key, cast.Value.Item1), itemtextFunc(cast.Key), true)
                {
                    Messages = cast.Value.Item2
                };
                // With no old cast, the else branch runs, and that handler's null check on Item2
                // skips the removal.
                if (cast.Value.Item1 != null && cast.Value.Item1.Person != oldPerson) //wurde ein anderer Mitarbeiter ausgetauscht?
                {
                    newItem.PerformReject += co_PerformReject;
                }
                else
                {
                    newItem.PerformReject += co_PerformRejectWithOldCastDelete;
                }

                newItem.PerformApply += ChkItemOnPerformApply;

                if (newItem.Messages.Any(m => m.Type == MessageType.Recommended || m.Type == MessageType.FatalError))
                {
                    newItem.Checked = false;
                }

                retVal.Add(newItem);
            }

            return retVal;
        }


        /// <summary>
        /// A failed save throws with the error text before the old cast is touched, so the old cast
        /// is removed only after the new one is stored. Deleted new casts are not saved.
        /// </summary>
        private bool ChkItemOnPerformApply(object sender, PerformActionEventArgs<Tuple<ts_DataCast, ts_DataCast>> e)
        {
            Tuple<ts_DataCast, ts_DataCast> cast = e.Data;
            if (!cast.Item1.IsDeleted && !cast.Item1.Save(out string error))
            {
                throw new Exception(error);
            }

            DeleteOrCancelOldCast(cast.Item2);
            return true;
        }

        /// <summary>
        /// Deletion is tried first. If it fails, the old cast is cancelled, made non-creditable and
        /// secret, and then saved. Unlike Cancel, this writes no history entry.
        /// </summary>
        private void DeleteOrCancelOldCast(ts_DataCast oldCast)
        {
            if (oldCast == null)
            {
                return;
            }

            if (oldCast.Delete())
            {
                return;
            }

            oldCast.IsCanceled = true;
            oldCast.IsCreditableValue = false;
            oldCast.IsSecret = true;

            if (!oldCast.Save(out string error))
            {
                throw new Exception(error);
            }
        }

        /// <summary>
        /// The new cast is saved first, so a failed save throws before anything is logged. The old
        /// cast is then cancelled without its own log entry, so the change is recorded once, as New
        /// or Alteration.
        /// </summary>
        public void ChangeAndSaveCast([NotNull] ICastChange castChange)
        {
            Save(castChange.NewCast);
            m_historyService.LogCastChanges(castChange.OldCast == null ? XHMode.New : XHMode.Alteration, castChange.NewCast, castChange.OldCast, castChange.HistoryNote);

            if (castChange.OldCast != null)
            {
                Cancel(castChange.OldCast, false);
            }
        }

        /// <summary>
        /// Turns a failed save into an exception carrying the error text.
        /// </summary>
        private void Save(ts_DataCast cast)
        {
            if (!cast.Save(out string error))
            {
                throw new Exception(error);
            }
        }

        /// <summary>
        /// The public cancel always writes a Deleted history entry for casts that were already
        /// stored.
        /// </summary>
        public void Cancel(ts_DataCast cast)
        {
            Cancel(cast, true);
        }

        /// <summary>
        /// Prüft auf Überschreitung der Vertraglich zugesicherten Auftritte
        /// </summary>
        /// <param name="cast">zu prüfender Besetzungsdatensatz</param>
        /// <param name="limit">zugesicherte Auftritte</param>
        /// <param name="countPerformances">gefundene Auftritte</param>
        /// <returns>true: Die zugesicherten Auftritte wurden überschritten, false: Die zugesicherten Auftritte wurden nicht überschritten</returns>
        public bool CheckContractedAndRealPerformanceCount([NotNull] ts_DataCast cast, out int limit, out int countPerformances)
        {
            // Returns false with both outputs zero when the cast has no contract or the contract
            // has no role matching the role and date. The salary rule below is then looked up from
            // the person's best matching contract, not from cast.Contract.
            if (cast.Contract == null || BestMatchingContractsManager.GetBestMatchingContractRole(cast.Contract, cast.Role, cast.Activity.Date) == null)
            {
                limit = 0;
                countPerformances = 0;
                return false;
            }

            ts_DataContractSalaryRules csr = GetBestMatchingContractSalaryRule(cast.Person, cast.Activity.Date, cast.Role);
            if (csr != null)
            {
                return CheckContractedAndRealPerformanceCount(csr, cast.Activity.Date, out limit, out countPerformances);
            }

            limit = 0;
            countPerformances = 0;
            return false;
        }

        /// <summary>
        /// Überprüft, ob der Mitarbeiter bei diesem Einsatz eine Besetzung erhalten darf
        /// </summary>
        /// <param name="person">Der Mitarbeiter</param>
        /// <param name="date">das Besetzungsdatum</param>
        /// <param name="role">Die Rolle</param>
        /// <param name="limit">zugesicherte Auftritte</param>
        /// <param name="countPerformances">gefundene Auftritte</param>
        /// <returns>true: Die zugesicherten Auftritte wurden nicht überschritten, false: Die zugesicherten Auftritte wurden überschritten oder es gibt keine passende Regel</returns>
        public bool CheckContractedAndRealPerformanceCount([NotNull] ts_DataPerson person, DateTime date, ts_DataRole role, out int limit, out int countPerformances)
        {
            // The meaning is reversed here: true means within the limit. Example: limit 0 with 3
            // performances gives 0 >= 3, which is false. Having no matching rule also gives false.
            ts_DataContractSalaryRules csr = GetBestMatchingContractSalaryRule(person, date, role);

            if (csr != null)
            {
                CheckContractedAndRealPerformanceCount(csr, date, out limit, out countPerformances);
                return limit >= countPerformances;
            }

            limit = 0;
            countPerformances = 0;
            return false;
        }

        /// <summary>
        /// The date 1900-01-01 returns null without a lookup. Only the first best matching contract
        /// is used. If it has a matching contract role, only that role's performance rules are
        /// searched; the contract's own rules are searched only when no contract role matches.
        /// </summary>
        [CanBeNull]
        private ts_DataContractSalaryRules GetBestMatchingContractSalaryRule([NotNull] ts_DataPerson person, DateTime date, ts_DataRole role)
        {
            if (date == new DateTime(1900, 1, 1))
            {
                return null;
            }

            ts_DataContract contract = BestMatchingContractsManager.GetBestMatchingContracts(person.Contracts, role, date).FirstOrDefault();
            if (contract != null)
            {
                ts_DataContractEngagement contractRole = BestMatchingContractsManager.GetBestMatchingContractRole(contract, role, date);
                if (contractRole != null)
                {
                    ts_DataContractSalaryRules csr = contractRole.ContractSalaryRules.FirstOrDefault(n => n.CostType == MaturityCostType.Performance && n.EffectivPeriod.ContainsDate(date, false));
                    if (csr != null)
                    {
                        return csr;
                    }
                }
                else
                {
                    // wenn kein passendes contractRoleSalary dann versuche es mit CSR direkt am Vertrag
                    ts_DataContractSalaryRules csr = contract.ContractSalaryRules.FirstOrDefault(n => (n.CostType == MaturityCostType.Performance) && (n.EffectivPeriod.ContainsDate(date, false)));
                    if (csr != null)
                    {
                        return csr;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Prüft, ob der Mitarbeiter mehr Besetzungen erhalten darf, als zugesichert sind.
        /// </summary>
        /// <param name="date">Das Besetzungsdatum</param>
        /// <param name="limit">zugesicherte Auftritte</param>
        /// <param name="countPerformances">gefundene Auftritte</param>
        /// <returns>true: Die zugesicherten Auftritte wurden überschritten, false: Die zugesicherten Auftritte wurden nicht überschritten</returns>
        public bool CheckContractedAndRealPerformanceCount([NotNull] ts_DataContractSalaryRules csr, DateTime date, out int limit, out int countPerformances)
        {
            // The limit is NumberUnpaid. A limit of 0 never counts as exceeded. Example: limit 20
            // with 21 scheduled performances gives true.
            limit = csr.NumberUnpaid;
            countPerformances = CountPerformances(csr.Contract, date);

            return limit != 0 && limit < countPerformances;
        }

        /// <summary>
        /// Counts the contract's scheduled performances over the whole season containing the date.
        /// A date with no season throws ApplicationException.
        /// </summary>
        public int CountPerformances(ts_DataContract contract, DateTime date)
        {
            ts_DataSeason season = ts_DataSeason_C.GetSeasonFromDate(date);

            if (season == null) // neue Saison fehlt noch
            {
                throw new ApplicationException(date + " is not in season");
            }

            return ts_DataCast_C.GetCountOfScheduledPerformances(contract, season.Period);
        }

        /// <summary>
        /// Gibt den Besetzungsstatus Orchester für Kalenderansichten, die nur Orchester zeigen zurück.
        /// </summary>
        /// <returns>Besetzungsstatus Orchester für Kalenderansichten, die nur Orchester zeigen</returns>
        public ts_DataCastStatus GetOrchestraCastStatusForRestrictedScheduler()
        {
            List<ts_DataCastStatus> castStatusList = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataCastStatus_C, ts_DataCastStatus>().ToList();
            // The search order is Orchestra, then Solo, then Choir. The exception is thrown only
            // when none of them exists.
            ts_DataCastStatus orchestra = castStatusList.FirstOrDefault(c => c.CastStatus == ts_DataCastStatus.CastStatusTyp.Orchestra);

            if (orchestra == null)
            {
                orchestra = castStatusList.FirstOrDefault(c => c.CastStatus == ts_DataCastStatus.CastStatusTyp.Solo);
            }

            if (orchestra == null)
            {
                orchestra = castStatusList.FirstOrDefault(c => c.CastStatus == ts_DataCastStatus.CastStatusTyp.Choir);
            }

            if (orchestra != null)
            {
                return orchestra;
            }

            // Reached only when none of the three status types exists. Each lookup takes the first
            // match in master-data list order.
            throw new RequiredMasterDataMissingException(Resources.CastService_GetOrchestraCastStatusForRestrictedScheduler_DataMissingException);
        }

        /// <summary>
        /// Gibt den Besetzungsstatus Orchester für den Scheduler zurück
        /// </summary>
        /// <returns>Orchesterheitstatus</returns>
        public ts_DataCastStatus GetOrchestraCastStatusForScheduler()
        {
            // Unlike the restricted-view variant, there is no fallback to Solo or Choir.
            ts_DataCastStatus orchestra = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataCastStatus_C, ts_DataCastStatus>().Where(c => c.CastStatus == ts_DataCastStatus.CastStatusTyp.Orchestra).FirstOrDefault();

            if (orchestra != null)
            {
                return orchestra;
            }

            throw new RequiredMasterDataMissingException(Resources.CastService_GetOrchestraCastStatusForScheduler_DataMissingException);
        }

        /// <summary>
        /// New casts are only flagged, not saved or logged. Stored casts are saved, a failed save
        /// throws, and a history entry is written when log is true.
        /// </summary>
        private void Cancel(ts_DataCast cast, bool log)
        {
            cast.IsCanceled = true;
            cast.IsCreditableValue = false;

            if (!cast.IsNew)
            {
                if (!cast.Save(out string error))
                {
                    throw new Exception(error);
                }

                if (log)
                {
                    m_historyService.LogCastChanges(XHMode.Deleted, cast, null, null);
                }
            }
        }

        /// <summary>
        /// Uses the cast's own role, person and activity date.
        /// </summary>
        public bool IsPersonLockedByBasicCast([NotNull] ts_DataCast cast)
        {
            return IsPersonLockedInRole(cast.Role, cast.Person, cast.Activity);
        }

        /// <summary>
        /// Collects the distinct activities of the new casts and loads their sub-activities. If
        /// none of them has countdowns, it returns at once. Otherwise each change is checked
        /// against the non-cancelled casts of its activity's countdowns, and the proposals are
        /// merged into one dictionary.
        /// </summary>
        public Dictionary<CastChange, IList<Message>> GetDependingCasts(IList<ICastChange> castList)
        {
            IEnumerable<ts_DataActivity> activities = castList.Select(n => n.NewCast.Activity).Distinct();
            Dictionary<CastChange, IList<Message>> retVal = new Dictionary<CastChange, IList<Message>>();

            // The sequence is passed by ref, so the loaded result replaces the lazy Distinct query
            // used below.
            ts_DataActivity_C.LoadSubActivities(ref activities);

            if (activities.SelectMany(n => n.Countdowns).Count() == 0)
            {
                return retVal;
            }

            foreach (ICastChange cast in castList)
            {
                List<ts_DataCast> countdownCasts = activities
                    .Where(a => a.ActivityId == cast.NewCast.ActivityId)
                    .SelectMany(n => n.Countdowns.SelectMany(m => m.Cast.Where(c => !c.IsCanceled)))
                    .ToList();

                retVal.AddRange(GetDependingCastMessages(cast, countdownCasts, activities));
            }

            return retVal;
        }

        /// <summary>
        /// Building the proposals calls CreateNewCast, which already adds the new casts to the
        /// countdown activities. A changed role creates replacements for the old person's countdown
        /// casts, with the same times and paired with the old cast. A new cast creates countdown
        /// casts where the countdown names its role and no cast of that role exists yet.
        /// </summary>
        private Dictionary<CastChange, IList<Message>> GetDependingCastMessages(ICastChange cast, List<ts_DataCast> countdownCasts, IEnumerable<ts_DataActivity> activities)
        {
            Dictionary<CastChange, IList<Message>> result = new Dictionary<CastChange, IList<Message>>();

            if (cast.IsChange && countdownCasts.Select(n => n.Role).Contains(cast.OldCast?.Role))
            {
                countdownCasts.Where(n => n.Role == cast.OldCast?.Role && n.PersonId == cast.OldCast?.PersonId).ForEach(n =>
                {
                    ts_DataCast countdownCast = CreateNewCast(n.Activity, cast.NewCast.Role, cast.NewCast.Person, cast.NewCast.CastOrderIndex, n.Start, n.End);
                    CastChange castchange = new CastChange(countdownCast, n);
                    result.Add(castchange, new List<Message> { new Message(MessageType.Recommended, true, countdownCast.ToString()) });
                });
            }

            if (cast.IsNew)
            {
                foreach (Tuple<CastChange, IList<Message>> retVal in activities
                             .Where(a => a.ActivityId == cast.NewCast.ActivityId)
                             .SelectMany(l => l.Countdowns)
                             .Where(n => n.CreatedByCountDown != null && n.CreatedByCountDown.CountDownRoles.Select(r => r.RoleId).Contains(cast.NewCast.Role.RoleId) && n.Cast.All(nc => nc.RoleId != cast.NewCast.Role.RoleId))
                             .Select(n => CreateCountdownCast(n, cast))
                             .Where(n => n != null))
                {
                    result.Add(retVal.Item1, retVal.Item2);
                }
            }

            return result;
        }

        [CanBeNull]
        private Tuple<CastChange, IList<Message>> CreateCountdownCast(ts_DataActivity n, ICastChange cast)
        {
            // The null check covers only a missing CreatedByCountDown; First throws if no
            // countdown role matches the new cast's role.
            ts_DataCountDownRoles countdownRole = n.CreatedByCountDown?.CountDownRoles.First(r => r.Role == cast.NewCast.Role);
            if (countdownRole == null)
            {
                return null;
            }

            // Times are the countdown activity's start and end plus the role's offsets, as in
            // AddCastByCountDown.
            ts_DataCast countdownCast = CreateNewCast(n, cast.NewCast.Role, cast.NewCast.Person, cast.NewCast.CastOrderIndex, n.Start.AddMinutes(countdownRole.StartOffsetMinutes), n.End.AddMinutes(countdownRole.EndOffsetMinutes));
            IList<Message> messages = new List<Message> { new Message(MessageType.Recommended, false, string.Format(Resources.CastService_CreateCountdownCast, countdownCast.Person.LastName, countdownCast.Role.Name, countdownCast.Activity.ActivityType.ShortName)) };
            // The CastChange has no old cast, so it counts as a new assignment.
            return Tuple.Create(new CastChange(countdownCast, null), messages);
        }


        /// <summary>
        /// Start and end are passed as null, so the copy gets the default times from the data cache
        /// and not those of the source. Lock state and status are not copied. Each bonus becomes a
        /// new record linked to the new cast.
        /// </summary>
        public ts_DataCast CopyCastInActivity([NotNull] ts_DataCast copyFrom, [NotNull] ts_DataActivity toActivity)
        {
            ts_DataCast newCast = CreateNewCast(toActivity, copyFrom.Role, copyFrom.Person, copyFrom.CastOrderIndex, null, null, copyFrom.Contract, copyFrom.CreditableValue);
            newCast.Note = copyFrom.Note;
            newCast.CastBackColor = copyFrom.CastBackColor;
            newCast.StartOffsetMinutes = copyFrom.StartOffsetMinutes;
            newCast.EndOffsetMinutes = copyFrom.EndOffsetMinutes;
            newCast.IsSecret = copyFrom.IsSecret;
            newCast.IsCanceled = copyFrom.IsCanceled;
            newCast.IsCover = copyFrom.IsCover;
            newCast.IsReplacement = copyFrom.IsReplacement;
            newCast.PrintInternal = copyFrom.PrintInternal;
            // CreateNewCast already set the id from copyFrom.Contract. This line sets the source's
            // raw id again, even when the Contract property is null.
            newCast.ContractId = copyFrom.ContractId;

            foreach (ts_DataCastBonus bonus in copyFrom.CastBonus)
            {
                ts_DataCastBonus castBonus = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataCastBonus_C, ts_DataCastBonus>();
                castBonus.Bonus = bonus.Bonus;
                castBonus.BonusValue = bonus.BonusValue;
                castBonus.Cast = newCast;

                newCast.CastBonus.Add(castBonus);
            }

            return newCast;
        }

        public double GetShiftCount(IEnumerable<ts_DataCast> castList, ts_DataDepartment department)
        {
            // The highest value wins, taking each cast's CreditableValue or else the service's
            // department value. Example: 0.5 and a null value where the service gives 1.0 result
            // in 1.0. An empty list throws from Max.
            return castList.Max(c => c.CreditableValue ?? m_activityDepartmentInformationService.GetShiftCount(c.Activity, department));
        }

        public static Dictionary<Tuple<int, int>, CastShift> GetCastShifts(IEnumerable<ts_DataCast> casts)
        {
            // Each key is the pair of PersonId and ActivityId. One CastShift per pair takes person
            // and activity from its first cast and holds all casts of the pair. The local function
            // below is the element selector.
            return casts.GroupBy(n => Tuple.Create(n.PersonId, n.ActivityId)).ToDictionary(
                n => n.Key, ElementSelector);


            CastShift ElementSelector(IGrouping<Tuple<int, int>, ts_DataCast> n)
            {
                ts_DataCast c0 = n.First();

                return new CastShift(c0.Person, c0.Activity)
                {
                    FontStyle = AppointmentService.GetFontStyleFromStatus(c0.Activity.AppStatus, c0.Activity.ActivityType.IsPerformance),
                    Casts = n.ToList()
                };
            }
        }

        public IList<ts_DataRole> GetAutoCastRolesOfActivity([NotNull] ts_DataActivity activity)
        {
            ts_DataActivityType type = activity.ActivityType;
            // Roles without at least read permission are left out even when they are auto-cast.
            return activity.Production.Roles.Where(r => IsRoleAutoCastedInActivity(r, type) && r.Permission >= Framework.Data.RowPermission.Read).ToList();
        }

        public bool IsRoleAutoCastedInActivity([NotNull] ts_DataRole role, [NotNull] ts_DataActivityType type)
        {
            // Both conditions must hold: the role has AutoCast set, and its role type is in the
            // activity type's auto-cast role groups.
            return role.AutoCast && type.RoleGroups.AutoCastRoleGroupIdHashSet.Contains(role.RoleTypeId);
        }

        public bool IsRolePotentiallyRequiredInActivityType([NotNull] ts_DataRole role, [NotNull] ts_DataActivityType type)
        {
            return type.RoleGroups.RoleGroupDictionary.ContainsKey(role.RoleTypeId);
        }

        public bool IsRoleMandatoryActivityType([NotNull] ts_DataRole role, [NotNull] ts_DataActivityType type)
        {
            // The role type must have a rule in the activity type, and that rule must be
            // mandatory.
            return type.RoleGroups.RoleGroupDictionary.TryGetValue(role.RoleTypeId, out ts_DataCastRule rule) && rule.IsMandatory;
        }

        /// <summary>
        /// Finds other persons in the same role and activity for each new cast. When personBefore
        /// is among them, their cast is kept and only the empty-text required messages remain. When
        /// it is not, exactly one other person gives a Recommended message naming them, and more
        /// than one gives a single FatalError.
        /// </summary>
        private static Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>> GetOverlappingProblems([CanBeNull] ts_DataPerson personBefore, [NotNull] IEnumerable<ts_DataCast> newCasts, [NotNull] IEnumerable<ts_DataCast> casts)
        {
            Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>> retVal = new Dictionary<ts_DataCast, Tuple<ts_DataCast, IList<Message>>>();

            foreach (ts_DataCast cast in newCasts)
            {
                IEnumerable<ts_DataCast> overCasts = casts.Where(c => c.RoleId == cast.RoleId && c.PersonId != cast.PersonId && c.ActivityId == cast.ActivityId);

                if (overCasts.Any())
                {
                    bool addtoFormer = false;

                    Tuple<ts_DataCast, IList<Message>> result;
                    IList<Message> messages;

                    // A cast appearing twice in newCasts continues its earlier entry, which is
                    // removed and added again below.
                    if (!retVal.TryGetValue(cast, out result))
                    {
                        messages = new List<Message>();
                        result = new Tuple<ts_DataCast, IList<Message>>(null, messages);
                    }
                    else
                    {
                        addtoFormer = true;
                        messages = result.Item2;
                    }

                    bool isFirst = true;
                    int miO = 0;
                    bool itemNotSet = false;

                    foreach (ts_DataCast overCast in overCasts)
                    {
                        if (overCast.Person == personBefore)
                        {
                            isFirst = false;
                            // The first personBefore match takes Item1 even when another person's
                            // cast was stored first. Later personBefore matches leave it
                            // unchanged.
                            if (result.Item1 == null || !itemNotSet)
                            {
                                result = new Tuple<ts_DataCast, IList<Message>>(overCast, result.Item2);
                                itemNotSet = true;
                            }

                            // The empty text serves only as a marker; the filter below keeps these
                            // messages when personBefore was found.
                            messages.Add(new Message(MessageType.RequiredFieldsMissing, true, string.Empty));
                        }
                        else
                        {
                            if (result.Item1 == null)
                            {
                                result = new Tuple<ts_DataCast, IList<Message>>(overCast, result.Item2);
                            }

                            messages.Add(new Message(MessageType.Recommended, true, String.Format("{0} {1}", cast.Activity.ActivityType.ShortName, overCast.Person.ToString("T"))));
                            miO++;
                        }
                    }

                    if (!isFirst)
                    {
                        // The filtered list replaces the tuple's message list at the tuple rebuild
                        // below, which is why the result is rebuilt.
                        messages = messages.Where(m => m.Type == MessageType.RequiredFieldsMissing).ToList();
                    }
                    else if (isFirst && miO > 1) // Änderungen jetzt über 2 Verträge
                    {
                        // Example: two other persons and no personBefore give miO 2. The earlier
                        // messages are cleared and one FatalError remains. Clear also empties the
                        // list shared with an earlier entry of the same cast.
                        messages.Clear();
                        messages.Add(new Message(MessageType.FatalError, false, string.Format(Resources.ChangeBasicCastMultiAlternate, cast.Activity.ActivityType.Name)));
                    }

                    result = new Tuple<ts_DataCast, IList<Message>>(result.Item1, messages);

                    if (addtoFormer)
                    {
                        retVal.Remove(cast);
                    }

                    retVal.Add(cast, result);
                }
            }

            return retVal;
        }
    }
}
