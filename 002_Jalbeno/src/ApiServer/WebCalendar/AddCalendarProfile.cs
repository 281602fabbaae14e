/*
 * Request body that pairs a web calendar profile with its personal appointment settings, used when
 * adding a profile.
 */
using Jalbeno.Shared.Contracts.WebCalendar;

namespace Jalbeno.ApiServer.WebCalendar;

public class AddCalendarProfile
{
    public Jalbeno.Shared.Contracts.WebCalendar.WebCalendarProfile Profile { get; set; }
    public PersonalAppointmentsWebCalendarSettings Settings { get; set; }
}
