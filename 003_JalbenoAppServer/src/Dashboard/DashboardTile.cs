/*
 * Abstract entity base for dashboard tiles. DashboardService checks CanReadIds and IsPublished to
 * decide visibility and uses OrderNr for sorting. Type is virtual so each subclass can pin its own
 * value.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace Jalbeno.AppServer.Dashboard;

public abstract class DashboardTile
{
    public int DashboardTileId { get; init; }
    public virtual eTileType Type { get; set; }
    public short OrderNr { get; set; }
    public string? ConfigJSON { get; set; } //object needed to display more tile settings
    public string? Title { get; set; }
    public List<int> CanReadIds { get; set; }
    public bool IsPublished { get; set; }
    public int? Uc { get; set; }
    public DateTime Lc { get; set; }
    public int? Um { get; set; }
    public DateTime Lm { get; set; }
}
