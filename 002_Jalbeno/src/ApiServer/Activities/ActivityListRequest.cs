/*
 * Extends the paging request with activity filters: a flag for completed activities and season,
 * production and activity type lists, which start empty rather than null.
 */
using Jalbeno.Api.Pagination;

namespace Jalbeno.ApiServer.Activities;

public class ActivityListRequest : PaginatedListRequest
{
    public bool ShowCompleted { get; set; }
    public List<int> SeasonIds { get; set; } = new();
    public List<int> ProductionIds { get; set; } = new();
    public List<string> ActivityTypeNodes { get; set; } = new();
}
