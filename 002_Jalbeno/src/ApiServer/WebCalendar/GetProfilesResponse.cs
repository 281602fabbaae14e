/*
 * Response that returns shared and personal web calendar profiles as two separate lists;
 * SharedProfiles can only be set at creation.
 */
using Jalbeno.Shared.Contracts.WebCalendar;

namespace Jalbeno.ApiServer.WebCalendar;

public class GetProfilesResponse
{
    public IEnumerable<WebCalendarProfileDto> SharedProfiles { get; init; }
    public IEnumerable<WebCalendarProfileDto> PersonalProfiles { get; set; }
}
