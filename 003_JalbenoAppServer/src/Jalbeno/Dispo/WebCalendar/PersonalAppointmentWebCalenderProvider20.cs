/*
 * Builds a person's personal web calendar feed from cast assignments, duty roster shifts and
 * absence statuses, each switched on by a flag in PersonalAppointmentsWebCalendarSettings.
 * GetCalendarEventIterator checks the user and person, loads permissions and computes a date
 * window around today. It then queries each enabled source, maps its rows to CalendarEventData
 * with a source-prefixed unique id, and unions the sequences. The private helpers build cast
 * titles and descriptions, and GetPersonStatus maps absences.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer.Dispo;
using Jalbeno.ApiServer.DutyRoster;
using Jalbeno.Core.Calendar;
using Jalbeno.Core.Export;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using static Jalbeno.Data.Models.Cast;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.WebCalendar {
    /// <summary>
    /// Links the provider to its settings type by assembly-qualified name; SettingsType and
    /// CreateDefaultSettings use the same type.
    /// </summary>
    [ExportSettingsType("Jalbeno.Dispo.WebCalendar.PersonalAppointmentsWebCalendarSettings, Jalbeno.Dispo")]
    public class PersonalAppointmentWebCalenderProvider20 : IWebCalendarDataProvider {
        public const string ProviderId = "PersonalAppointmentsWebCalendarProvider";

        private readonly JalbenoContext _dbContext;
        private readonly CastService _castService;
        private readonly UserPermissionsManager _userPermissionsManager;

        public PersonalAppointmentWebCalenderProvider20(JalbenoContext _dbContext,
                                                     CastService _castService,
                                                     UserPermissionsManager _userPermissionsManager) {
            this._dbContext = _dbContext;
            this._castService = _castService;
            this._userPermissionsManager = _userPermissionsManager;
        }

        public string Id => ProviderId;

        public string Name => Resources.PersonalAppointmentsWebCalendarProvider_Name;

        public string Description => Resources.PersonalAppointmentsWebCalendarProvider_Description;

        public string Version => "2.0";

        public string Revision => "0";

        public bool IsObsolete => false;

        [CanBeNull]
        public string ObsoleteDescription => null;

        /// <summary>
        /// The feed is per user: GetCalendarEventIterator requires a user with an attached person,
        /// because every source is queried by person id.
        /// </summary>
        public bool IsPersonal => true;

        public object CreateDefaultSettings() {
            return new PersonalAppointmentsWebCalendarSettings();
        }

        public Type SettingsType => typeof(PersonalAppointmentsWebCalendarSettings);

        public IEnumerable<ICalendarEventData> GetCalendarEventIterator(
                                                                    object settings,
                                                                    [NotNull] ts_DataUser user) {
            if (user == null) {
                throw new ArgumentNullException($"PersonalAppointmentsWebCalendarProvider requires a 'user'");
            }

            if (user.PersObject == null) {
                throw new ArgumentNullException($"PersonalAppointmentsWebCalendarProvider 'user' ({user.UserID}) requires a 'person'");
            }

            var person = user.PersObject;

            // A settings object of any other type throws InvalidCastException here; null passes
            // the cast and fails on the next line.
            var appointmentSettings = (PersonalAppointmentsWebCalendarSettings)settings;
            // Math.Abs makes the sign of each offset irrelevant. A past offset of 7 or -7 both
            // start the window 7 days before today, and a future offset of 30 or -30 both end it
            // 30 days after today.
            var periodStart = DateTime.Today.AddDays(-1 * Math.Abs(appointmentSettings.DaysOffsetInPast));
            var periodEnd = DateTime.Today.AddDays(Math.Abs(appointmentSettings.DaysOffsetInFuture));
            var period = DateOnlyPeriod.GetDatePeriodFromDateTime(periodStart, periodEnd);

            // Starts empty so that each enabled source can be added with Union, and an empty feed
            // results when no flag is set. CalendarEventData does not override Equals, so Union
            // compares entries by reference and keeps every new entry.
            IEnumerable<ICalendarEventData> result = Enumerable.Empty<CalendarEventData>();

            // .Result blocks on the async permission lookup; the same permissions are passed to
            // the cast and duty roster queries.
            var userPermission = _userPermissionsManager.GetUserPermissions(user.UserID).Result;

            if (appointmentSettings.IncludeCastAppointments) {
                var casts = _castService.GetCastDtosFromCastsAndPossibleCastsForPersonAndPeriod(person.PersonId, period, true, userPermission).Result;

                // Replacement casts are filtered out, so the title prefix is only "?" for possible
                // casts or empty. The title joins that prefix, the activity type name and the
                // activity title, LastModified drives Sequence, and the id is "cast:" plus the
                // activity id.
                result = result.Union(
                    from c in casts
                    where c.CastType != CastType.ReplacementCast
                    select new CalendarEventData(c.Start, c.End, GetPossibleCastChar(c).AddWithSpace(c.Activity.ActivityType.Name.AddWithSpace(c.Activity.Title)), c.LastModified, $"cast:{c.Activity.ActivityId}") {
                        Location = c.Activity.Location.Name,
                        Description = GetDescription(c)
                    }
                );

            }

            if (appointmentSettings.IncludeDutyRosterAppointments) {
                // The duty roster service is created per call from this provider's context and the
                // user's permissions.
                var dutyRosterService = new DutyRosterService(_dbContext, userPermission);

                var dutyRostersForPeriodAndPerson = dutyRosterService.GetDutyRostersForPeriodAndPerson(person.PersonId, period).Result;

                // Each shift becomes one entry. A missing start time means midnight on the roster
                // date, and a missing end time means midnight of the next day, so an open-ended
                // shift on 5 March runs until 6 March 00:00. The id combines roster id and shift
                // order.
                result = result.Union(
                    from r in dutyRostersForPeriodAndPerson
                    from shift in r.DutyShifts
                    select new CalendarEventData(
                        shift.StartTime.HasValue ? new DateTime(shift.DutyRoster.Date, shift.StartTime.Value) : new DateTime(shift.DutyRoster.Date, new TimeOnly()),
                        shift.EndTime.HasValue ? new DateTime(shift.DutyRoster.Date, shift.EndTime.Value) : new DateTime(shift.DutyRoster.Date.AddDays(1), new TimeOnly()),
                        shift.ShiftType.Name,
                        shift.DutyRoster.Lm,
                        $"roster:{shift.DutyRosterId}-{shift.ShiftOrder}") {
                        Description = shift.ShiftNote
                    });
            }

            if (appointmentSettings.IncludeAbsenceAppointments) {
                // Each absence status in the period is mapped to an entry by GetPersonStatus.
                IEnumerable<PersonStatus> personStatuses = _dbContext.PersonStatusesWithDefaultFilter(person.PersonId, period, true);

                result = result.Union(
                    from status in personStatuses
                    select GetPersonStatus(status)
                    );
            }

            return result;
        }

        /// <summary>
        /// Gives "?" for a possible cast, "??" for a replacement cast, and an empty string for any
        /// other cast type.
        /// </summary>
        private static string GetPossibleCastChar(CastDto n) {
            switch (n.CastType) {
                case CastType.PossibleCast:
                    return "?";
                case CastType.ReplacementCast:
                    return "??";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The description is the activity's artistic note, then one line per published cast time
        /// (time, localized reason, instruction), then a German legend line explaining a "?" or
        /// "??" marker.
        /// </summary>
        private static string GetDescription(CastDto n) {
            string description = n.Activity.ArtisticNote;

            // A null CastTimes skips this block, and unpublished cast times are left out.
            if (n.CastTimes != null) {
                description = description.AddLine(n.CastTimes.Where(c => c.IsPublished).JoinToString("\n", i => i.Time.ToShortTimeString().AddWithSpace(i.Reason.GetLocalizedDescription().AddWithSpace(i.Instruction))));
            }

            description = description.AddLine(
                n.CastType == CastType.PossibleCast
                    ? "? = mögliche Besetzung"
                    : n.CastType == CastType.ReplacementCast
                        ? "?? = möglicher Ersatz, ist mit einer anderen Person besetzt"
                        : string.Empty
            );

            return description;
        }

        /// <summary>
        /// Absences use the shift type name as the title and the localized approval status as the
        /// description. Missing times default to midnight at the start and midnight after the end
        /// date, so a whole-day absence from 1 to 3 May covers 1 May 00:00 to 4 May 00:00. The
        /// "status:" id prefix keeps these ids apart from cast and roster ids.
        /// </summary>
        private CalendarEventData GetPersonStatus(PersonStatus status) {
            var personStatusAppointment = new CalendarEventData(
               status.StartTime.HasValue ? new DateTime(status.StartDate, status.StartTime.Value) : new DateTime(status.StartDate, new TimeOnly()),
               status.EndTime.HasValue ? new DateTime(status.EndDate, status.EndTime.Value) : new DateTime(status.EndDate.AddDays(1), new TimeOnly()),
               status.ShiftType.Name,
               status.Lm,
               $"status:{status.PersonStatusId}") {
                Description = status.ApprovalStatus.GetLocalizedDescription()
            };
            return personStatusAppointment;
        }
    }
}
