/*
 * Exposes dashboard tile operations as HTTP endpoints under api/dashboard: listing, fetching,
 * permission checking, licence lookup, creating, deleting, updating and reordering tiles. Each
 * action binds its request into a small parameter type, calls a DashboardService that the
 * controller builds from the HTTP context accessor, and passes the result to HandleRequest
 * together with the controller's logger.
 */
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer;
using Jalbeno.Data.EntityFramework.Logging;

namespace Jalbeno.AppServer.Dashboard;

[Route("api/[controller]")]
[ApiController]
public class DashboardController : ControllerBase
{
    /// <summary>
    /// AdminTiles is optional in the query string; GetTiles treats a missing value as false.
    /// </summary>
    public record GetTilesParam(bool? AdminTiles);

    public record TileIdParam(int TileId);

    public record DeleteTileParam(int TileId);

    /// <summary>
    /// Derives from DashboardTile, so a JSON body binds straight onto tile properties and the
    /// object can be passed to UpdateTile as a tile.
    /// </summary>
    public class UpdateTileParam : DashboardTile
    {
    }

    /// <summary>
    /// NewOrderNr goes unchanged to SortTile; the controller does not check its range.
    /// </summary>
    public record SortTileParam(int TileId, int NewOrderNr);

    private DashboardService _dashboardService;
    private ILogger<DashboardController> _logger;

    public DashboardController(IHttpContextAccessor accessor, ILoggerFactory loggerFactory)
    {
        // The service is built directly from the accessor, so each controller instance holds its
        // own service.
        _dashboardService = new DashboardService(accessor);
        _logger = loggerFactory.CreateLogger<DashboardController>();
    }

    [HttpGet("tiles")]
    public async Task<ActionResult<IEnumerable<DashboardTile>>> GetTiles([FromQuery] GetTilesParam param)
    {
        // The service runs before HandleRequest is called; the lambda only returns the value
        // already computed.
        var res = _dashboardService.GetDashboardTilesForUser(param.AdminTiles ?? false);
        return this.HandleRequest(() => res, _logger);
    }

    [HttpGet("tile")]
    public async Task<ActionResult<DashboardTile>> GetTile([FromQuery] TileIdParam param)
    {
        var res = _dashboardService.GetDashboardTileById(param.TileId);
        return this.HandleRequest(() => res, _logger);
    }

    [HttpGet("tile-permission")]
    public async Task<ActionResult<bool>> GetCanUserEditTileByTileId([FromQuery] TileIdParam param)
    {
        DashboardTile tile = _dashboardService.GetDashboardTileById(param.TileId);

        // Starts empty, so any tile type other than TextTile, or a text tile with no config or no
        // user list, sends an empty list to the permission check.
        List<int> allowedUsersIds = new();

        switch (tile.Type)
        {
            case eTileType.TextTile:
                // The generic tile is wrapped as a TextTile to reach its type-specific Config.
                TextTile textTile = new TextTile(tile);

                if (textTile.Config?.canEditUserIds != null)
                {
                    allowedUsersIds = textTile.Config.canEditUserIds;
                }

                break;
        }

        var res = _dashboardService.CurrentUserCanEditTile_s(allowedUsersIds);
        return this.HandleRequest(() => res, _logger);
    }

    [HttpGet("tile-licences")]
    public async Task<ActionResult<Dictionary<eTileType, bool>>> GetTileLicenceMatrix()
    {
        var res = _dashboardService.GetTileLicenceMatrix();
        return this.HandleRequest(() => res, _logger);
    }

    [HttpPost("create-tile")]
    public async Task<ActionResult<DashboardTile>> CreateTile(DashboardService.CreateTileParam param)
    {
        // Write actions await the service first, then give the finished result to HandleRequest.
        var res = await _dashboardService.CreateTile(param);
        return this.HandleRequest(() => res, _logger);
    }

    [HttpPost("delete-tile")]
    public async Task<ActionResult<bool>> DeleteTile(DeleteTileParam param)
    {
        var res = await _dashboardService.DeleteTileById(param.TileId);
        return this.HandleRequest(() => res, _logger);
    }

    [HttpPost("update-tile")]
    public async Task<ActionResult<DashboardTile>> UpdateTile([FromBody] UpdateTileParam tile)
    {
        var res = await _dashboardService.UpdateTile(tile);
        return this.HandleRequest(() => res, _logger);
    }

    [HttpPost("sort-tile")]
    public async Task<ActionResult<bool>> SortTile([FromBody] SortTileParam param)
    {
        var res = await _dashboardService.SortTile(param.TileId, param.NewOrderNr);
        return this.HandleRequest(() => res, _logger);
    }
}
