/*
 * Tile subclass whose Type always reads Calendar, whatever value is assigned.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.AppServer.Dashboard;
public class CalendarTile : DashboardTile
{
    public override eTileType Type => eTileType.Calendar;
}
