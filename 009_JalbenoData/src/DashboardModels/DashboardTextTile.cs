/*
 * A text tile whose inherited ConfigJSON holds the ids of users allowed to edit it, read back
 * through Config.
 */
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
namespace Jalbeno.Data.DashboardModels;
public class TextTileConfig
{
	public List<int>? canEditUserIds { get; set; }
}

public class TextTile : DashboardTile
{
	public TextTile()
	{

	}
	public TextTile(DashboardTile tile)
	{
		this.DashboardTileId = tile.DashboardTileId;
		this.OrderNr = tile.OrderNr;
		this.ConfigJSON = tile.ConfigJSON;
		this.Title = tile.Title;
		this.CanReadIds = tile.CanReadIds;
		this.IsPublished = tile.IsPublished;
	}
	/// <summary>
	/// Deserializes on each access, as the activities tile does; null or empty ConfigJSON yields
	/// null rather than an empty list.
	/// </summary>
	public TextTileConfig? Config
	{
		get
		{
			if (!string.IsNullOrEmpty(ConfigJSON))
			{
				return JsonSerializer.Deserialize<TextTileConfig>(this.ConfigJSON!,
				new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
			}
			return null;
		}
	}
	public override eTileType Type => eTileType.TextTile;
}
