/*
 * Tile subclass whose Type always reads Activities, whatever value is assigned.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.AppServer.Dashboard;
public class ActivitiesTile : DashboardTile
{
    public override eTileType Type => eTileType.Activities;
}
