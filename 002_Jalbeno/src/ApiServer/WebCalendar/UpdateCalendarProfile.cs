/*
 * Request body that pairs a web calendar profile with its personal appointment settings, used when
 * updating a profile.
 */
using Jalbeno.Shared.Contracts.WebCalendar;

namespace Jalbeno.ApiServer.WebCalendar;

public class UpdateCalendarProfile
{
    public Jalbeno.Shared.Contracts.WebCalendar.WebCalendarProfile Profile { get; set; }
    public PersonalAppointmentsWebCalendarSettings Settings { get; set; }
}
