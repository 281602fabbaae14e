/*
 * Base shape shared by all dashboard tiles, plus the enum naming their kinds.
 */
using System.Collections.Generic;

namespace Jalbeno.Data.DashboardModels;

/// <summary>
/// Numbered 0 to 5 in order; each singular alias shares its plural's byte, so Activity and
/// Activities are both 1.
/// </summary>
public enum eTileType : byte { MyDay, Activities, AbsenceApprovals, Calendar, MyAbsences, TextTile, Activity = Activities, AbsenceApproval = AbsenceApprovals, MyAbsence = MyAbsences, Text = TextTile }
public abstract class DashboardTile
{
	public int DashboardTileId { get; init; }
	public virtual eTileType Type { get; set; }
	public short OrderNr { get; set; }
	public string? ConfigJSON { get; set; }
	public string? Title { get; set;}
	public List<int>? CanReadIds { get; set; }
	public bool IsPublished{ get; set; }

	public int? Uc { get; set; }
	public DateTime Lc { get; set; }

	public int? Um { get; set; }
	public DateTime Lm { get; set; }
}
