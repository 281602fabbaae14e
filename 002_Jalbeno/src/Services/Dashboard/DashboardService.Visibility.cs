using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.Dashboard;

public partial class DashboardService {
	/// <summary>
	/// A tile is visible when published and granted to the user or one of their groups; the
	/// absence tiles also need the user's own-absences licence or an approver role.
	/// </summary>
	private bool CurrentUserCanSeeTile(DashboardTile tile) {
		if (tile.Type == eTileType.MyAbsences && !CurrentUserHasMyAbsencesLicense) return false;
		if (tile.Type == eTileType.AbsenceApprovals && !CurrentUserHasApprovals) return false;
		var ids = tile.CanReadIds ?? new List<int>();
		return tile.IsPublished && (_permissions.IsMemberOfAnyUserGroup(ids) || ids.Contains(_httpContext.GetUserId()));
	}
}
