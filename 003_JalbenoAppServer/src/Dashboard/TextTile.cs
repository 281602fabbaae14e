/*
 * Text dashboard tile whose optional JSON config lists the user ids allowed to edit it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace Jalbeno.AppServer.Dashboard;
public class TextTileConfig
{
    public List<int> canEditUserIds { get; set; }
}
public class TextTile : DashboardTile
{
    public TextTile()
    { }

    /// <summary>
    /// Copies the base fields except Type and the Uc, Lc, Um and Lm values, which keep their
    /// defaults.
    /// </summary>
    public TextTile(DashboardTile tile)
    {
        DashboardTileId = tile.DashboardTileId;
        OrderNr = tile.OrderNr;
        ConfigJSON = tile.ConfigJSON;
        Title = tile.Title;
        CanReadIds = tile.CanReadIds;
        IsPublished = tile.IsPublished;
    }

    /// <summary>
    /// Deserializes on every read and returns null for a null or empty ConfigJSON. Null options
    /// mean default, case-sensitive matching, so the JSON key must be exactly canEditUserIds.
    /// </summary>
    public TextTileConfig? Config { get => ConfigJSON.IsNullOrEmpty() == true ? null : JsonSerializer.Deserialize<TextTileConfig>(ConfigJSON, (JsonSerializerOptions)null); }
    public override eTileType Type => eTileType.TextTile;
}
