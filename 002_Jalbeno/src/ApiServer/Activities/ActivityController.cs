/*
 * Exposes read-only activity endpoints under api/activities. Each hands its query input straight
 * to ActivityService and returns that result as the response body, and the injected service is its
 * only state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Api.Pagination;
using Jalbeno.ApiServer.VirtualTable;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.ApiServer.Activities;

[ApiController]
[Route("api/activities")]
public class ActivityController : ControllerBase
{
    private readonly ActivityService _svc;

    public ActivityController(ActivityService svc)
    {
        _svc = svc;
    }

    public record GetActivityRequest(int ActivityId);
    /// <summary>
    /// Query-string values bind into ActivityTableRequest, which adds a completion flag and filter
    /// lists to the shared virtual-table request fields.
    /// </summary>
    [HttpGet("table")]
    public async Task<ActionResult<VirtualTable<ActivityTableRow>>> GetActivityTable([FromQuery] ActivityTableRequest request)
    {
        return await _svc.GetActivityTable(request);
    }

    [HttpGet("list")]
    public async Task<ActionResult<PaginatedList<ActivityListItem>>> GetActivityList([FromQuery] ActivityListRequest request)
    {
        return await _svc.GetActivityList(request);
    }
    
    public record GetActivityNameRequest(int ActivityId);
    /// <summary>
    /// The plain int parameter has no route slot, so it binds from the query string, as in
    /// api/activities/name?activityId=5.
    /// </summary>
    [HttpGet("name")]
    public async Task<ActionResult<string>> GetActivityName(int activityId)
    {
        return await _svc.GetActivityName(activityId);
    }
        
    
    [HttpGet("details")]
    public async Task<ActionResult<ActivityDetailsDto>> GetActivity(int activityId)
    {
        return await _svc.GetActivityDetails(activityId);
    }

    /// <summary>
    /// Repeated keys such as seasonIds=1&amp;seasonIds=2 bind into the list as [1, 2].
    /// </summary>
    [HttpGet("production-filter")]
    public async Task<ActionResult<List<ProductionFilterItem>>> GetProductionFilterItems([FromQuery] List<int> seasonIds)
    {
        return await _svc.GetProductionFilterItems(seasonIds);
    }
  
}

public class ActivityTableRequest : VirtualTable.VirtualTableRequest
{
    public bool ShowCompleted { get; set; }
    /// <summary>
    /// The filter lists start empty, so a request that omits them carries empty lists rather than
    /// null.
    /// </summary>
    public List<int> SeasonIds { get; set; } = new();
    public List<int> ProductionIds { get; set; } = new();
    public List<string> ActivityTypeNodes { get; set; } = new();
}
