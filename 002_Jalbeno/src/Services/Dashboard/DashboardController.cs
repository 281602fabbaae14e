/*
 * Exposes dashboard tiles over HTTP, checking the caller's route permission with PermissionHelper
 * and then passing the work to DashboardService. Reads let users with either the admin-tile or the
 * user-tile route through. Creating, deleting and sorting need the admin-tile route. Updating is
 * also open to non-admins whom the stored tile lists as editors. A denied call throws
 * SecurityAccessDeniedException and an unknown tile id throws KeyNotFoundException; the context is
 * shared with the helper and used for the untracked tile lookup.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.ServiceModel.Security;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.License;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.Services.Dashboard
{
    [Route("api/[controller]")]
    [ApiController]
    public class DashboardController : ControllerBase
    {
        private DashboardService _dashboardService;
        private PermissionHelper _permissionHelper;
        private JalbenoContext _ctx;
        public DashboardController(IHttpContextAccessor accessor, LicenseData licences, UserPermissions permissions, JalbenoContext ctx, ISettingsService settings)
        {
            // Both collaborators are built here from the injected services, so each controller
            // instance gets its own copy rather than a shared one.
            _dashboardService = new DashboardService(accessor);
            _permissionHelper = new PermissionHelper(accessor, licences, permissions, ctx, settings);
            _ctx = ctx;
        }

        /// <summary>
        /// Dashboard admins may change any tile; others only a stored text tile that lists them as editors. The tile is
        /// read untracked, so the update can still attach the posted one.
        /// </summary>
        private bool CurrentUserCanChangeTile(int tileId)
        {
            if (_permissionHelper.UserHasRoutePermission(eNavigationTreeNodeId.DashboardAdminTiles))
                return true;
            var tile = _ctx.DashboardTiles.AsNoTracking().FirstOrDefault(x => x.DashboardTileId == tileId);
            // A non-admin naming a tile id that does not exist gets false, so the update is
            // refused rather than reaching the service.
            return tile != null && CurrentUserCanEditTile(tile);
        }

        [HttpGet("tiles")]
        public async Task<ActionResult<IEnumerable<DashboardTile>>> GetTiles([FromQuery] GetTilesParam param)
        {
            // Only an explicit true picks the admin route. A null or false AdminTiles both check
            // DashboardUserTiles, so a query without the flag is treated as a user-tile request.
            if (_permissionHelper.UserHasRoutePermission(param.AdminTiles == true ? eNavigationTreeNodeId.DashboardAdminTiles : eNavigationTreeNodeId.DashboardUserTiles))
            {
                // The same flag goes to the service, so the tiles returned match the route that
                // was checked.
                var tiles = _dashboardService.GetDashboardTilesForUser(param.AdminTiles == true);
                return Ok(tiles);
            }
            throw new SecurityAccessDeniedException("You don't have the necessary permissions to see this.");
        }
        [HttpGet("tile")]
        public async Task<ActionResult<DashboardTile>> GetTile([FromQuery] TileIdParam param)
        {
            // Reading one tile needs only the user-tile route, even for tiles an admin manages.
            if (_permissionHelper.UserHasRoutePermission(eNavigationTreeNodeId.DashboardUserTiles))
            {
                var tile = _dashboardService.GetDashboardTileById(param.TileId);
                if (tile == null)
                    throw new KeyNotFoundException();
                else
                    return tile;
            }
            throw new SecurityAccessDeniedException("You don't have the necessary permissions to see this");
        }

        [HttpGet("tile-permission")]
        public async Task<ActionResult<bool>> GetCanUserEditTileByTileId([FromQuery] TileIdParam param)
        {
            // This gives a 204 with no body, not a false, so callers must handle an empty response
            // as well as a bool.
            if (param.TileId == 0)
                return NoContent(); // If tileId = 0 then tile isn't saved to DB yet which bypasses this method's usage.

            // No route permission is checked here; the answer rests only on the editor list in the
            // stored tile.
            var tile = _dashboardService.GetDashboardTileById(param.TileId);
            if (tile == null)
                throw new KeyNotFoundException();

            return Ok(CurrentUserCanEditTile(tile));
        }

        /// <summary>
        /// Whether the stored tile lists the current user, or a group of theirs, as an editor.
        /// </summary>
        private bool CurrentUserCanEditTile(DashboardTile tile)
        {
            // This starts empty, so tiles of other types, and text tiles with no editor list, hand
            // the service an empty list.
            List<int> canEditUserIds = new List<int>();

            // TextTile is the only tile with this implementation atm. Can expand to others if needed by any other tile/feature.
            switch (tile.Type)
            {
                case eTileType.TextTile:
                    // The stored tile is wrapped as a TextTile to read its typed Config. If either
                    // Config or its list is null, the empty list stays.
                    var tempDashboardTile = new TextTile(tile);
                    if (tempDashboardTile.Config?.canEditUserIds != null)
                        canEditUserIds = tempDashboardTile.Config.canEditUserIds;
                    break;
            }

            return _dashboardService.CurrentUserCanEditTile_s(canEditUserIds);
        }

        [HttpGet("tile-licences")]
        public async Task<ActionResult<Dictionary<eTileType, bool>>> GetTileLicenceMatrix()
        {
            // Passes the service's map, keyed by tile type, straight back to the caller.
            return _dashboardService.GetTileLicenceMatrix();
        }

        [HttpPost("create-tile")]
        public async Task<ActionResult<DashboardTile>> CreateTile(DashboardService.CreateTileParam param)
        {
            // Structural changes (create, delete and sort) need the admin-tile route; there is no
            // editor-list fallback.
            if (!_permissionHelper.UserHasRoutePermission(eNavigationTreeNodeId.DashboardAdminTiles))
                throw new SecurityAccessDeniedException("You don't have the necessary permissions to do this.");
            var tile = await _dashboardService.CreateTile(param);
            return tile;
        }

        [HttpPost("delete-tile")]
        public async Task<ActionResult<bool>> DeleteTile(DeleteTileParam param)
        {
            if (!_permissionHelper.UserHasRoutePermission(eNavigationTreeNodeId.DashboardAdminTiles))
                throw new SecurityAccessDeniedException("You don't have the necessary permissions to do this.");
            return await _dashboardService.DeleteTileById(param.TileId);
        }

        [HttpPost("update-tile")]
        public async Task<ActionResult<DashboardTile>> UpdateTile([FromBody] UpdateTileParam tile)
        {
            // The check looks up the stored tile by the posted id. The editor list therefore comes
            // from the database, not from the config in the request body.
            if (!CurrentUserCanChangeTile(tile.DashboardTileId))
                throw new SecurityAccessDeniedException("You don't have the necessary permissions to do this.");
            return await _dashboardService.UpdateTile(tile);
        }

        [HttpPost("sort-tile")]
        public async Task<ActionResult> SortTile([FromBody] SortTileParam param)
        {
            if (!_permissionHelper.UserHasRoutePermission(eNavigationTreeNodeId.DashboardAdminTiles))
                throw new SecurityAccessDeniedException("You don't have the necessary permissions to do this.");
            // SortDirection binds to the service's own enum. Success returns 204 with no body.
            await _dashboardService.SortTile(param.TileId, param.SortDirection);
            return NoContent();
        }

        public record GetTilesParam(bool? AdminTiles);
        public record TileIdParam(int TileId);
        public record DeleteTileParam(int TileId);
        /// <summary>
        /// Deriving from DashboardTile lets the body bind to the full tile shape and be handed to
        /// UpdateTile as is.
        /// </summary>
        public class UpdateTileParam : DashboardTile { }
        public record SortTileParam(int TileId, DashboardService.eSortDirection SortDirection);
    }
}
