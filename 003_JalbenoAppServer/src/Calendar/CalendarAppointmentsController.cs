/*
 * Exposes three authenticated POST endpoints that each take a list of dates in the request body
 * and return the signed-in person's calendar appointments grouped per date. Each action reads the
 * user and person ids from the current HttpContext and passes them to a CalendarService. The
 * results come back as a list of (date, appointments) tuples. The activities endpoint runs two
 * separate queries, one for casts and one for possible casts, and combines them with
 * CalendarService.MergeAppointments.
 */
using Absents;
using Absents.DefaultAbsents;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Framework.Authentication;
using Jalbeno.Data;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Jalbeno.Data.Permissions;

namespace Jalbeno.AppServer.Calendar {

    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class CalendarAppointmentsController(ILoggerFactory logger, JalbenoContext dbctx, CastRuleManager csr, UserPermissionsManager permissions) : ControllerBase
    {
        private readonly ILogger<CalendarAppointmentsController> _logger = logger.CreateLogger<CalendarAppointmentsController>();
        /// <summary>
        /// ASP.NET Core creates a controller per request, so this service is also built per request
        /// around the injected context, cast rule manager and permissions manager.
        /// </summary>
        private readonly CalendarService _calendarService = new CalendarService(dbctx,csr, permissions);

        [HttpPost("my-status")]
        public async Task<ActionResult<List<Tuple<DateOnly, List<CalendarService.CalendarAppointment>>>>> GetMyStatus([FromBody] List<DateOnly> dates)
        {
            (_, PersonId personId) = HttpContext.GetUserAndPersonId();

            // Status lookups are keyed only by person, so the user id from the tuple is discarded
            // here, unlike the two actions below.
            var statusAppointments = await _calendarService.GetCalendarAppointmentsFromPersonStatusForDatesAndPerson(dates, personId);
            return statusAppointments;
        }

        [HttpPost("my-activities")]
        public async Task<ActionResult<List<Tuple<DateOnly, List<CalendarService.CalendarAppointment>>>>> GetMyActivities([FromBody] List<DateOnly> dates)
        {
            (UserId userId, PersonId personId) = HttpContext.GetUserAndPersonId();

            var castAppointments = await _calendarService.GetCalendarAppointmentsFromCastsForDatesAndPerson(dates, personId, userId);
            // The two queries are awaited one after the other rather than in parallel. Both use
            // the same injected context, which runs one operation at a time.
            var possibleCastAppointments = await _calendarService.GetCalendarAppointmentsFromPossibleCastsForDatesAndPerson(dates, personId, userId);

            // Both inputs are keyed by date, so the merge is left to CalendarService rather than
            // done here.
            return CalendarService.MergeAppointments(castAppointments, possibleCastAppointments);
        }

        [HttpPost("my-duties")]
        public async Task<ActionResult<List<Tuple<DateOnly, List<CalendarService.CalendarAppointment>>>>> GetMyDuties([FromBody] List<DateOnly> dates)
        {
            (UserId userId, PersonId personId) = HttpContext.GetUserAndPersonId();

            var dutyAppointments = await _calendarService.GetCalendarAppointmentsFromDutyRosterForDatesAndPerson(dates, personId, userId);
            return dutyAppointments;
        }

    }

}
