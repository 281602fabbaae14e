/*
 * Tile subclass whose Type always reads AbsenceApprovals, whatever value is assigned.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.AppServer.Dashboard;
public class AbsenceApprovalTile : DashboardTile
{
    public override eTileType Type => eTileType.AbsenceApprovals;
}
