using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.AppServer.Dashboard;
/// <summary>
/// Personal tile, hidden from users without a linked person.
/// </summary>
public class MyDayTile : DashboardTile
{
    public override eTileType Type => eTileType.MyDay;
}
