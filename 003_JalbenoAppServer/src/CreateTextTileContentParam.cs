/*
 * Input for creating tile text content; the service keeps only the date part of each date.
 */
namespace Jalbeno.AppServer
{
    public record CreateTextTileContentParam
    {
        public int TileId { get; set; }
        public string Content { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
