/*
 * Exposes create, read, update and delete for dashboard text tile contents. Each call is delegated
 * to a service built from the request's context accessor. Only the read endpoint does work of its
 * own: it filters by date validity and sorts before returning.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.DataClasses;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Extensions.Configuration;
using DbUtils;
using Jalbeno.Data;

namespace Jalbeno.AppServer.TextTileContent;
[Route("api/[controller]")]
[ApiController]
public class DasboardTextTileContentController : ControllerBase{
    DashboardTextTileContentService _textTileService;
    public DasboardTextTileContentController(IHttpContextAccessor acc)
    {
        _textTileService = new DashboardTextTileContentService(acc);
    }

    [HttpPost("create")]
    public async Task<DashboardTextTileContent> Create(CreateTextTileContentParam param)
    {
        var res = await (_textTileService.Create(param));

        return res;
    }

    /// <summary>
    /// includeOutdated is nullable; only an explicit true turns the date filter off.
    /// </summary>
    public record GetTextContentsByTileId(int TileId, bool? includeOutdated);

    [HttpGet("content-for-tile")]
    public async Task<List<DashboardTextTileContent>> Read([FromQuery] GetTextContentsByTileId param)
    {
        // Today is taken from the server's local clock, so the validity cut-off follows server
        // time.
        DateOnly today = DateOnly.FromDateTime(DateTime.Now);
        
        // The filter keeps entries whose range contains today, and a missing start or end counts
        // as open. For example, with no start and an end of yesterday, the entry is dropped. Ties
        // after both dates are broken by newest id first.
        var res = _textTileService.QueryTextTileContentsByTileId(param.TileId)
                                    .ConditionalWhere(!param.includeOutdated ?? true, (x) => (x.EndDate == null || today <= x.EndDate)
                                                                                        && (x.StartDate == null || x.StartDate <= today))
                                    .OrderByDescending(x => x.StartDate) // order by start date, null comes last
                                    .ThenByDescending(x => x.EndDate) // order by end date, null comes last
                                    .ThenByDescending(x => x.DashboardTextTileContentId) // order by id
                                    .ToList();
        return res;
    }

    [HttpPost("update")]
    public async Task<DashboardTextTileContent> Update([FromBody] DashboardTextTileContentService.UpdateDashboardTextTileContentParam param)
    {
        var res = await (_textTileService.Update(param));
        return res;
    }
    public record DeleteParam(int Id);

    [HttpPost("delete")]
    public async Task<bool> Delete(DeleteParam param)
    {
        // Passes on the service's boolean result unchanged.
        var res = await (_textTileService.Delete(param.Id));
        return res;
    }
}
