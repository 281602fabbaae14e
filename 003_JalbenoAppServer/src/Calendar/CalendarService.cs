/*
 * Builds per-day calendar entries for one person from four sources: person statuses, duty roster
 * shifts, confirmed casts and possible casts. Each public Get method takes a list of dates, loads
 * data once for the span from the earliest to the latest date, then groups it per requested date
 * into CalendarAppointment lists. The results of several Get methods can be combined with
 * MergeAppointments. The three methods that take a user id load that user's permissions before
 * querying, and those permissions are passed on to the duty roster and cast queries.
 */
using Microsoft.EntityFrameworkCore;
using System.Drawing;
using System.Runtime.CompilerServices;
using Jalbeno.ApiServer.Dispo;
using Jalbeno.ApiServer.DutyRoster;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using static Jalbeno.Data.Models.Cast;
using Jalbeno.Data.Permissions;

namespace Jalbeno.AppServer.Calendar
{
    // CalendarService
    public class CalendarService
    {
        /// <summary>
        /// Shared by every query; the cast service built in the constructor wraps this same
        /// context.
        /// </summary>
        private JalbenoContext _dbContext { get; set; }
        private CastService _castService { get; set; }
        private CastRuleManager _castRuleManager { get; set; }
        private UserPermissionsManager _permissionsManager { get; set; }

        public CalendarService(JalbenoContext dbContext, CastRuleManager castRuleManager, UserPermissionsManager permissionsManager)
        {
            _dbContext = dbContext;
            // The cast service is created here from the injected context and rule manager, so it
            // queries through the same context instance as this class.
            _castService = new CastService(dbContext, castRuleManager);
            _castRuleManager = castRuleManager;
            _permissionsManager = permissionsManager;
        }

        /// <summary>
        /// Common shape for an entry of any source; each source fills only some properties, and the
        /// rest stay null or false.
        /// </summary>
        public record CalendarAppointment
        {
            public eCalendarAppointmentSource Source { get; set; }
            public TimeOnly? Start { get; set; }
            public TimeOnly? End { get; set; }
            public string Titel { get; set; } = null!;
            public string? Location { get; set; }
            public string? Type { get; set; }
            public string? Status { get; set; }
            public string? StatusColor { get; set; }
            public bool IsLikeRequest { get; set; }
            public string? Description { get; set; }
            public string? BlockColorHEX { get; set; }
            public string? BackColorHEX { get; set; }
            public string? ForeColorHEX { get; set; }
            public List<CastTime>? AdditionalCastTimes { get; set; }

            public bool IsPublicEvent { get; set; }
        }

        public enum eCalendarAppointmentSource
        {
            PersonStatus,
            PossibleCast,
            Duty,
            Cast
        }

        /// <summary>
        /// Null and 0 both mean no color and yield null. Otherwise the int is read as a packed ARGB
        /// value and the alpha byte is dropped, so 0x00FF3366 gives "#FF3366".
        /// </summary>
        public static string? ColorToHex(int? colorNumber)
        {
            if (colorNumber != null && colorNumber != 0)
            {
                var color = Color.FromArgb((int)colorNumber);
                return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
            }
            else
                return null;
        }


        /// <summary>
        /// Groups the entries of all argument lists by date. If one date appears in several lists,
        /// its appointments are appended in argument order. For example, date D with 2 entries in
        /// the first list and 1 in the second gives D with 3 entries.
        /// </summary>
        public static List<Tuple<DateOnly, List<CalendarAppointment>>> MergeAppointments(
            params List<Tuple<DateOnly, List<CalendarAppointment>>>[] args)
        {
            var mergedResults = new Dictionary<DateOnly, List<CalendarAppointment>>();

            foreach (var result in args)
            {
                foreach (var entry in result)
                {
                    var (date, calendarAppointments) = entry;
                    // The first time a date is seen, it gets an empty list so AddRange has a
                    // target.
                    if (!mergedResults.ContainsKey(date))
                    {
                        mergedResults[date] = new List<CalendarAppointment>();
                    }
                    mergedResults[date].AddRange(calendarAppointments);
                }
            }

            return mergedResults.Select(entry => Tuple.Create(entry.Key, entry.Value)).ToList();
        }

        /// <summary>
        /// Yields lazily, one appointment per shift. The callers materialize the result with ToList
        /// inside their per-date projection.
        /// </summary>
        IEnumerable<CalendarAppointment> CalendarAppointmentsFromDutyRoster(DutyRoster roster)
        {
            // loop through all shifts of dutry roster and convert it into CalendarAppointments
            foreach (var shift in roster.DutyShifts)
            {
                yield return new CalendarAppointment
                {
                    Source = eCalendarAppointmentSource.Duty,
                    Start = shift.StartTime,
                    End = shift.EndTime,
                    Titel = shift.ShiftType.Name,
                    BackColorHEX = ColorToHex(shift.BackColor == null || shift.BackColor == 0 ? shift.ShiftType.BackColor : shift.BackColor),
                    ForeColorHEX = ColorToHex(shift.ForeColor == null || shift.ForeColor == 0 ? shift.ShiftType.ForeColor : shift.ForeColor),
                    Description = shift.ShiftNote,
                };
            }
        }

        /// <summary>
        /// The flag only selects the Source value: true marks a real cast, false a possible cast.
        /// </summary>
        CalendarAppointment CalendarAppointmentFromCastDto(CastDto cast, bool fromCastObject)
        {

            return new CalendarAppointment
            {
                Source = fromCastObject ? eCalendarAppointmentSource.Cast : eCalendarAppointmentSource.PossibleCast,
                Start = cast.Activity.PublishStartTime ? TimeOnly.FromDateTime(cast.Activity.StartTime) : null,
                End = cast.Activity.PublishEndTime ? TimeOnly.FromDateTime(cast.Activity.EndTime) : null,
                Titel = cast.Activity.Title,
                BackColorHEX = cast.Activity.ActivityType.BackColorHEX,
                ForeColorHEX = cast.Activity.ActivityType.ForeColorHEX,
                Description = cast.Activity.ArtisticNote,
                AdditionalCastTimes = cast.CastTimes,
                IsPublicEvent = cast.Activity.ActivityType.IsPublicEvent,
                Location = cast.Activity.Location.ShortName,
                Status = cast.Activity.ActivityStatus.PrintName,
                Type = cast.Activity.ActivityType.ShortPrintName,
                StatusColor = cast.Activity.ActivityStatus.ForeColorHEX
            };
        }

        /// <summary>
        /// Every requested date gets a tuple, with an empty list when no status covers it.
        /// </summary>
        public async Task<List<Tuple<DateOnly, List<CalendarAppointment>>>> GetCalendarAppointmentsFromPersonStatusForDatesAndPerson(List<DateOnly> dates, Absents.PersonId personId)
        {
            // Min and Max throw on an empty list, so callers must pass at least one date.
            var minDate = dates.Min();
            var maxDate = dates.Max();

            DateOnlyPeriod period = new DateOnlyPeriod(minDate, maxDate);

            // Statuses are fetched once for the whole span and then filtered in memory per date.
            var statusList = await _dbContext
                        .PersonStatusesWithDefaultFilter(personId: personId.Val, period: period, byPersonId: true)
                        .ToListAsync();

            return dates.Select(date => Tuple.Create(date,
                    statusList.Where(entity => entity.StartDate <= date && entity.EndDate >= date)
                    .Select(s => new CalendarAppointment
                    {
                        Source = eCalendarAppointmentSource.PersonStatus,
                        Titel = s.ShiftType == null ? "?" : s.ShiftType.Name,
                        IsLikeRequest = false,
                        Description = s.Note,
                        BlockColorHEX = ColorToHex(s.ShiftType == null ? null : s.ShiftType.BlockBackColor)
                    }).ToList())).ToList();
        }

        public async Task<List<Tuple<DateOnly, List<CalendarAppointment>>>> GetCalendarAppointmentsFromDutyRosterForDatesAndPerson(
            List<DateOnly> dates, Absents.PersonId personId, Absents.UserId userId)
        {
            var minDate = dates.Min();
            var maxDate = dates.Max();

            DateOnlyPeriod period = new DateOnlyPeriod(minDate, maxDate);

            // A new duty roster service is built on each call, using the permissions of the
            // requesting user.
            var dutyRosterService = new DutyRosterService(_dbContext, await _permissionsManager.GetUserPermissions(userId.Val));
            var roster = await dutyRosterService.GetDutyRostersForPeriodAndPerson(
                personId.Val, period);

            return dates.Select(date => Tuple.Create(date,
                    roster.Where(n => n.Date == date)
                    .SelectMany(CalendarAppointmentsFromDutyRoster).ToList())).ToList();
        }


        public async Task<List<Tuple<DateOnly, List<CalendarAppointment>>>> GetCalendarAppointmentsFromCastsForDatesAndPerson(List<DateOnly> dates, 
            Absents.PersonId personId, Absents.UserId userId)
        {
            var minDate = dates.Min();
            var maxDate = dates.Max();

            DateOnlyPeriod period = new DateOnlyPeriod(minDate, maxDate);

            // Loads casts for the whole span, passing true and the requesting user's permissions.
            var castDtos = await _castService.GetCastDtosForPersonAndPeriod(personId.Val, period, true, await _permissionsManager.GetUserPermissions(userId.Val));

            return dates.Select(date => Tuple.Create(date,
                    castDtos.Where(entity => 
                    entity.Activity.Date == date)
                .Select(cast => CalendarAppointmentFromCastDto(cast, true)).ToList())).ToList();
        }

        public async Task<List<Tuple<DateOnly, List<CalendarAppointment>>>> GetCalendarAppointmentsFromPossibleCastsForDatesAndPerson(List<DateOnly> dates, Absents.PersonId personId, Absents.UserId userId)
        {
            var minDate = dates.Min();
            var maxDate = dates.Max();

            DateOnlyPeriod period = new DateOnlyPeriod(minDate, maxDate);

            var possibleCastActivities = 
                await _dbContext.GetPossibleCastActivities(_castRuleManager, period, personId.Val, await _permissionsManager.GetUserPermissions(userId.Val));
                
            // Activities flagged IsCastByOther are dropped before conversion. This is a deferred
            // query, so the projection into CastDto runs again each time it is enumerated below,
            // once per requested date.
            var possibleCastActivitiesDto = possibleCastActivities.Where(n => !n.IsCastByOther).Select(n => new CastDto
            {
                LastModified = n.Activity.Lm,
                Activity = ActivityInformationDto.ConvertActivity(n.Activity),
                CastType = n.IsCastByOther ? CastType.Schwebend : CastType.Feste,
                Cast = n.Roles.Select(c => new CastInformationDto(new RoleInformationDto(c.Role.DisplayName, c.Role.RoleId))).ToList(),
                IsSecret = n.IsSecrete
            });

            return dates.Select(date => Tuple.Create(date,
                    possibleCastActivitiesDto.Where(entity => 
                    entity.Activity.Date == date)
                .Select(cast => CalendarAppointmentFromCastDto(cast, false)).ToList())).ToList();
        }
    }
}
