/*
 * Defines a kind of duty roster with a byte category, an optional start and end date, an
 * always-public flag and an optional rank for working time when sick, and lists the rosters of
 * that type and the workflows that copy into it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DutyRosterType
{
    public int DutyRosterTypeId { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int? WorkingTimeForSickRank { get; set; }

    public byte DutyRosterTypeCategory { get; set; }

    /// <summary>
    /// Both dates are DateOnly?, so a type may leave one or both of them null.
    /// </summary>
    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public bool IsAlwaysPublic { get; set; }

    public virtual ICollection<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflows { get; set; } = new List<DutyRosterReleaseWorkflow>();

    public virtual ICollection<DutyRoster> DutyRosters { get; set; } = new List<DutyRoster>();
}
