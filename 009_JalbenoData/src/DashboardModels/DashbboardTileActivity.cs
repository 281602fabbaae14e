/*
 * Dashboard tile subtypes, each fixing its Type through a getter override; ActivitiesTile also
 * parses activity filter settings out of the inherited ConfigJSON string.
 */
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;

namespace Jalbeno.Data.DashboardModels;

public class MyDayTile : DashboardTile
{
	/// <summary>
	/// Only the getter is overridden, so assigning Type through the inherited setter never changes
	/// what this subtype reports.
	/// </summary>
	public override eTileType Type => eTileType.MyDay;
}
public class ActivityTileConfig
{
	public int DaysInPast { get; set; }
	public int DaysInFuture { get; set; }
	public List<string>? OwnerGroups { get; set; }
	public List<string>? ActivityTypes { get; set;}
	public List<string>? LocationGroups { get; set; }
}
public class ActivitiesTile : DashboardTile
{
	public ActivitiesTile()
	{

	}

	/// <summary>
	/// Lets a tile loaded as another subtype be reused as an activities tile; the audit fields Uc,
	/// Lc, Um and Lm are not copied.
	/// </summary>
	public ActivitiesTile(DashboardTile tile)
	{
		this.DashboardTileId = tile.DashboardTileId;
		this.OrderNr = tile.OrderNr;
		this.ConfigJSON = tile.ConfigJSON;
		this.Title = tile.Title;
		this.CanReadIds = tile.CanReadIds;
		this.IsPublished = tile.IsPublished;
	}

	/// <summary>
	/// Parses ConfigJSON anew on each read, so edits to the returned object are not saved back;
	/// names match case-insensitively, so daysInPast fills DaysInPast, and null or empty JSON gives
	/// null.
	/// </summary>
	public ActivityTileConfig? Config
	{
		get
		{
			if (!string.IsNullOrEmpty(ConfigJSON))
			{
				return JsonSerializer.Deserialize<ActivityTileConfig>(this.ConfigJSON!,
				new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
			}
			return null;
		}
	}
	public override eTileType Type => eTileType.Activities;
}

public class AbsenceApprovalTile : DashboardTile
{
	public override eTileType Type => eTileType.AbsenceApprovals;
}
public class CalendarTile : DashboardTile
{
	public override eTileType Type => eTileType.Calendar;
}
public class MyAbsencesTile : DashboardTile
{
	public override eTileType Type => eTileType.MyAbsences;
}
