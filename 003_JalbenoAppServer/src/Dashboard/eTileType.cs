/*
 * Byte-backed tile kinds; DashboardService.CreateTile maps each to its tile subclass.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.AppServer.Dashboard;
public enum eTileType : byte
{
    MyDay = 0,
    Activities = 1,
    AbsenceApprovals = 2,
    Calendar = 3,
    MyAbsences = 4,
    TextTile = 5,
}
