/*
 * Manages dashboard tiles for the current request's user. Tiles live in DashboardDbContext, while
 * group memberships, licences and approvers are read from JalbenoContext. Visibility and edit
 * rights both compare the user's own id plus their group ids against a tile's id lists; sharing
 * one id is enough. The service also creates, updates, deletes and reorders tiles, and OrderNr
 * gives the display sequence.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using System.Text.Json;
using Jalbeno.Data;
using Jalbeno.Framework.Authentication;

namespace Jalbeno.AppServer.Dashboard;

public class DashboardService
{
    private JalbenoContext _jalbenoDbContext;
    private HttpContext? _httpContext;
    private DashboardDbContext _dashboardContext;

    /// <summary>
    /// Both contexts come from the current request's service provider, so the service is bound to
    /// that request's HttpContext.
    /// </summary>
    public DashboardService(IHttpContextAccessor accessor)
    {
        _httpContext = accessor.HttpContext;
        _jalbenoDbContext = _httpContext.RequestServices.GetService<JalbenoContext>();
        _dashboardContext = _httpContext.RequestServices.GetService<DashboardDbContext>();
    }

    /// <summary>
    /// Merges user and group ids into one list, so a tile's CanReadIds may hold either kind. For
    /// example, user 7 in groups 3 and 4 yields [3, 4, 7]. It throws UnauthorizedAccessException
    /// when there is no user id.
    /// </summary>
    List<int> GetPermissionIdsForCurrentUser()
    {
        var currentUserId = _httpContext.User.GetUserId();
        if (currentUserId == null)
            throw new UnauthorizedAccessException();
        var permissionIds = _jalbenoDbContext.UserGroupMembers
            .Where(x => x.UserId == _httpContext.User.GetUserId())
            .Select(x => x.UserGroupId)
            .ToList();

        permissionIds.Add(currentUserId.Value);

        return permissionIds;
    }

    /// <summary>
    /// Each call re-queries the user's group membership, so filtering N tiles runs N membership
    /// queries.
    /// </summary>
    private bool CurrentUserCanSeeTile_s(DashboardTile tile)
    {
        var permissionIds = GetPermissionIdsForCurrentUser();
        var userHasNoPerson = _httpContext.User.GetPersonId() == null;

        // Users without a person id never see MyDay, Calendar or MyAbsences tiles, even when their
        // ids are listed in CanReadIds.
        if (userHasNoPerson &&
            (tile.Type == eTileType.MyDay ||
             tile.Type == eTileType.Calendar ||
             tile.Type == eTileType.MyAbsences))
            return false;

        // Unpublished tiles are hidden from everyone who goes through this check. With permission
        // ids [3, 4, 7] and CanReadIds [4], a published tile is visible.
        return tile.IsPublished && tile.CanReadIds.Intersect(permissionIds).Any();
    }

    private bool CurrentUserCanSeeTile_s(List<DashboardTile> tiles)
    {
        // Returns true only if every tile is visible; an empty list returns true.
        return tiles.All(CurrentUserCanSeeTile_s);
    }

    public interface ICanEdit
    {
        List<int> CanEditIds { get; }
    }

    /// <summary>
    /// Returns false for an empty id list, since the intersection is then empty.
    /// </summary>
    public bool CurrentUserCanEditTile_s(List<int> canEditUserAndGroupIds)
    {
        var permissionIds = GetPermissionIdsForCurrentUser();

        return canEditUserAndGroupIds.Intersect(permissionIds).Any();
    }

    /// <summary>
    /// The property is typed as IEnumerable, so the Any filter in CurrentUserHasMyAbsencesLicense
    /// runs in memory over the user's licence rows.
    /// </summary>
    private IEnumerable<Jalbeno.Data.Models.UserLicense> UserLicense =>
        _jalbenoDbContext.UserLicenses
            .Where(x => x.UserId == _httpContext.User.GetUserId());

    private bool CurrentUserHasMyAbsencesLicense => UserLicense.Any(x => x.License.OwnAbsences == true);

    private bool CurrentUserHasApprovals => _jalbenoDbContext.AbsenceLeaveRequestApprovers
        .Any(x => x.UserId == _httpContext.User.GetUserId());

    public IEnumerable<DashboardTile> GetDashboardTilesForUser(bool isAdmin)
    {
        List<DashboardTile> tiles = _dashboardContext.DashboardTiles.ToList();

        // Admins skip the visibility check entirely and also receive unpublished tiles.
        if (!isAdmin)
        {
            tiles = tiles
                .Where(CurrentUserCanSeeTile_s)
                .ToList();
        }

        // Tiles are sorted by ascending OrderNr.
        return tiles.OrderBy(x => x.OrderNr);
    }

    public DashboardTile? GetDashboardTileById(int tileId)
    {
        return _dashboardContext.DashboardTiles.FirstOrDefault(x => x.DashboardTileId == tileId);
    }

    /// <summary>
    /// Maps every eTileType value to whether the user may use it. Only AbsenceApprovals, which
    /// requires being an approver, and MyAbsences, which requires a licence with OwnAbsences, can
    /// be false.
    /// </summary>
    public Dictionary<eTileType, bool> GetTileLicenceMatrix()
    {
        Dictionary<eTileType, bool> matrix = new();

        foreach (var value in Enum.GetValues(typeof(eTileType)))
        {
            if ((eTileType)value == eTileType.AbsenceApprovals)
                matrix.Add((eTileType)value, CurrentUserHasApprovals);
            else if ((eTileType)value == eTileType.MyAbsences)
                matrix.Add((eTileType)value, CurrentUserHasMyAbsencesLicense);
            else
                matrix.Add((eTileType)value, true);
        }

        return matrix;
    }

    public record CreateTileParam(eTileType Type, string? Title, string? ConfigJSON, List<int> CanReadIds);

    public async Task<DashboardTile> CreateTile(CreateTileParam param)
    {
        DashboardTile dashboardTile;

        // The new tile's OrderNr is the current tile count. With tiles at 0, 1 and 2 it gets 3,
        // which appends it at the end as long as the order numbers run from 0 without gaps.
        var tileCount = (short)_dashboardContext.DashboardTiles.Count();

        // Picks the concrete subclass for the type; any byte outside the six enum values throws.
        switch (param.Type)
    {
            case eTileType.MyDay:
                dashboardTile = new MyDayTile();
                break;
            case eTileType.Activities:
                dashboardTile = new ActivitiesTile();
                break;
            case eTileType.AbsenceApprovals:
                dashboardTile = new AbsenceApprovalTile();
                break;
            case eTileType.Calendar:
                dashboardTile = new CalendarTile();
                break;
            case eTileType.MyAbsences:
                dashboardTile = new MyAbsencesTile();
                break;
            case eTileType.TextTile:
                dashboardTile = new TextTile();
                break;
            default:
                throw new Exception("Couldnt create Tileinstance");
        };

        // Each subclass overrides the Type getter with a constant, so this assignment does not
        // change what Type reads.
        dashboardTile.Type = param.Type;
        dashboardTile.CanReadIds = param.CanReadIds;
        dashboardTile.Title = param.Title;
        dashboardTile.OrderNr = tileCount;
        dashboardTile.ConfigJSON = param.ConfigJSON;

        var createdTile = _dashboardContext.Add(dashboardTile);
        await _dashboardContext.SaveChangesAsync();
        return createdTile.Entity;
    }

    /// <summary>
    /// Throws for an unknown id instead of returning false; false only means the entry was not
    /// detached after saving.
    /// </summary>
    public async Task<bool> DeleteTileById(int id)
    {
        var tileToRemove = _dashboardContext.DashboardTiles.SingleOrDefault(x => x.DashboardTileId == id);

        if (tileToRemove != null)
        {
            var entityEntry = _dashboardContext.Remove(tileToRemove);
            await _dashboardContext.SaveChangesAsync();
            return entityEntry.State == EntityState.Detached;
        }
        else
        {
            throw new Exception("Couldnt delete Tileinstance");
        }
    }


    /// <summary>
    /// Update marks the passed tile as modified, so all of its properties are written, not only
    /// those that changed.
    /// </summary>
    public async Task<DashboardTile> UpdateTile(DashboardTile param)
    {
        var updatedEntry = _dashboardContext.Update(param);

        await _dashboardContext.SaveChangesAsync();

        return updatedEntry.Entity;
    }

    /// <summary>
    /// Swaps order numbers with the tile currently at newOrderNr. If A sits at 1 and B at 4,
    /// SortTile(A, 4) gives B 1 and A 4.
    /// </summary>
    public async Task<bool> SortTile(int tileId, int newOrderNr)
    {
        var tileToMove = GetDashboardTileById(tileId);
        var tileToReplace = _dashboardContext.DashboardTiles.Where(x => x.OrderNr == newOrderNr).FirstOrDefault();
        if (tileToMove == null || tileToReplace == null)
            return false;

        tileToReplace.OrderNr = tileToMove.OrderNr;
        tileToMove.OrderNr = (short)newOrderNr;

        var replacedTileEntry = _dashboardContext.Update(tileToMove);
        var movedTileEntry = _dashboardContext.Update(tileToReplace);

        // If the tile already sits at newOrderNr, both lookups return the same tracked entity and
        // only one row is written, so the method returns false.
        var rowsWritten = await _dashboardContext.SaveChangesAsync();

        return rowsWritten == 2;
    }
}

/// <summary>
/// Stores a text tile's content, linked by DashboardTileId, with an optional start and end date.
/// </summary>
public class DashboardTextTileContent {
    public int DashboardTextTileContentId { get; set; }
    public int DashboardTileId { get; set; }
    public string? Content { get; set; }
    public DateOnly? StartDate { get; set; }
    public DateOnly? EndDate { get; set; }
    public int? Uc { get; set; }
    public DateTime Lc { get; set; }
    public int? Um { get; set; }
    public DateTime Lm { get; set; }
}
