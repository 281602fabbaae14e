/*
 * Maps a dated status entry for a person with an approval state, plus computed helpers for its
 * date range and approval grouping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Data.Models;


public partial class PersonStatus {
    /// <summary>
    /// Builds a new DateOnlyPeriod from StartDate and EndDate on every read. StartTime and EndTime
    /// are not part of it.
    /// </summary>
    [NotMapped] public DateOnlyPeriod Period => new DateOnlyPeriod(StartDate, EndDate);
    /// <summary>
    /// Both checks rely on the numeric order of eStatusStatus. Values at or below request count as
    /// request-like, and values at or above rejected count as canceled-like. Renumbering or
    /// reordering the enum changes which statuses fall into each group.
    /// </summary>
    [NotMapped] public bool IsLikeRequest => ApprovalStatus <= eStatusStatus.request;
    [NotMapped] public bool IsLikeCanceled => ApprovalStatus >= eStatusStatus.rejected;

    public DateOnly StartDate { get; set; }

    public DateOnly EndDate { get; set; }

    public TimeOnly? StartTime { get; set; }

    public TimeOnly? EndTime { get; set; }

    public int PersonStatusId { get; set; }

    public int PersonId { get; set; }

    public eStatusStatus ApprovalStatus { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public double? ManualDayCount { get; set; }

    public DateOnly? DateOfRequest { get; set; }

    public int? ContractId { get; set; }

    public int? CompensationWeekValue { get; set; }

    public int ShiftTypeId { get; set; }

    public string? Note { get; set; }

    public bool IsUserRequest { get; set; }

    public virtual Contract? Contract { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual ICollection<AbsenceLeaveRequestApprover> AbsenceLeaveRequestApprovers { get; set; } = new List<AbsenceLeaveRequestApprover>();

    public virtual ShiftType ShiftType { get; set; } = null!;
}
