using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.AppServer.Dashboard;
/// <summary>
/// Needs a linked person and a licence granting own absences.
/// </summary>
public class MyAbsencesTile : DashboardTile
{
    public override eTileType Type => eTileType.MyAbsences;
}
