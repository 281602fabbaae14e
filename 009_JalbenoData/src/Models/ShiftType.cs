/*
 * ShiftType is an EF Core entity describing a kind of shift: names and codes, colours, up to three
 * default start and end times, work-time options and status flags. It must point to one
 * TimeAccount and may point to a Department or DepartmentGroup. Duty rosters, person statuses and
 * working-time-model days refer back to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class ShiftType
{
    public int ShiftTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string? ShortName { get; set; }

    /// <summary>
    /// TimeAccountId is non-nullable and pairs with the required TimeAccount navigation, so a new
    /// shift type needs an account assigned before it is saved.
    /// </summary>
    public int TimeAccountId { get; set; }

    /// <summary>
    /// Colours are stored as int: BackColor, PrintBackColor and BlockBackColor may be null, but
    /// ForeColor may not, so a new instance starts with ForeColor 0.
    /// </summary>
    public int? BackColor { get; set; }

    public int? PrintBackColor { get; set; }

    public int? Sort { get; set; }

    /// <summary>
    /// The start and end defaults come in numbered pairs 1 to 3, and each TimeOnly? is set on its
    /// own, so a pair may have a start time without an end time.
    /// </summary>
    public TimeOnly? StartTimeDefault1 { get; set; }

    public TimeOnly? StartTimeDefault2 { get; set; }

    public TimeOnly? StartTimeDefault3 { get; set; }

    public TimeOnly? EndTimeDefault1 { get; set; }

    public TimeOnly? EndTimeDefault2 { get; set; }

    public TimeOnly? EndTimeDefault3 { get; set; }

    public int? DepartmentId { get; set; }

    public int? DepartmentGroupId { get; set; }

    public string? Note { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? ExportName { get; set; }

    public string? PrintName { get; set; }

    public bool NoPauseDefault { get; set; }

    public int ForeColor { get; set; }

    public int? Worktime { get; set; }

    public bool UseWorkTimeEveryWeekday { get; set; }

    public bool IsInactive { get; set; }

    public bool WorktimeIgnoreWorkingPercentage { get; set; }

    public string? Code { get; set; }

    public string? PrintCode { get; set; }

    public short Module { get; set; }

    public byte DefaultApproveStatus { get; set; }

    public bool IsCollectiveStatus { get; set; }

    public bool CountOnlyFullDays { get; set; }

    public string? Settings { get; set; }

    public int? BlockBackColor { get; set; }

    public int? OldPersonStatusTypeId { get; set; }

    public bool RequestablePersonStatus { get; set; }

    public bool IsWebQuickAccess { get; set; }

    public virtual Department? Department { get; set; }

    public virtual DepartmentGroup? DepartmentGroup { get; set; }

    /// <summary>
    /// The three DutyRoster collections are the inverses of three separate references from
    /// DutyRoster to ShiftType, so a roster that names this type in more than one slot appears in
    /// more than one collection.
    /// </summary>
    public virtual ICollection<DutyRoster> DutyRosterShiftTypeId1Navigations { get; set; } = new List<DutyRoster>();

    public virtual ICollection<DutyRoster> DutyRosterShiftTypeId2Navigations { get; set; } = new List<DutyRoster>();

    public virtual ICollection<DutyRoster> DutyRosterShiftTypeId3Navigations { get; set; } = new List<DutyRoster>();

    public virtual ICollection<PersonStatus> PersonStatuses { get; set; } = new List<PersonStatus>();

    public virtual TimeAccount TimeAccount { get; set; } = null!;

    public virtual ICollection<WorkingTimeModelDay> WorkingTimeModelDays { get; set; } = new List<WorkingTimeModelDay>();
}
