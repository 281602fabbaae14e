/*
 * Immutable request naming a date range, one department and its work areas.
 */
namespace Jalbeno.ApiServer.Orchestra;

public record GetOrchestraScheduleRequest(DateOnly Start, DateOnly End, int DepartmentId, List<int> WorkAreaIds);
