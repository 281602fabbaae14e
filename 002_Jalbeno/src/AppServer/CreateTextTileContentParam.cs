/*
 * Groups a tile id, text content and two optional dates into one mutable record.
 */
using System;

namespace Jalbeno.AppServer;

public record CreateTextTileContentParam
{
    public int TileId { get; set; }

    public string Content { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }
}
