using System;

namespace Jalbeno.Data;

public partial class DashboardTextTileContent
{
    /// <summary>
    /// Text tile content row belonging to one dashboard tile, optionally limited to a date range.
    /// </summary>
    public int DashboardTextTileContentId { get; set; }

    public int DashboardTileId { get; set; }

    public string Content { get; set; } = null!;

    /// <summary>
    /// Either date may be null, leaving that side of the range open.
    /// </summary>
    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public int? Uc { get; set; }

    public DateTime Lc { get; set; }

    public int? Um { get; set; }

    public DateTime Lm { get; set; }

    /// <summary>Mapped by JalbenoContext only; other contexts that share this class (DashboardDbContext) leave it out.</summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public virtual Models.DashboardTile DashboardTile { get; set; } = null!;
}
