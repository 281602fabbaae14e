/*
 * A dashboard tile whose Type is fixed to WorkingTimeBooking and cannot be set.
 */
namespace Jalbeno.Data.Models;

public partial class WorkingTimeBookingTile : DashboardTile
{
    public override eTileType Type { get => eTileType.WorkingTimeBooking; }
}
