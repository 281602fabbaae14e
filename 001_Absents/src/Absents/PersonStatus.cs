/*
 * A mutable row for a person's status. The optional values are nullable: the contract, the times,
 * the request date, the manual day count and the compensation value. Approvers starts as an empty
 * list, so a newly created row never has a null approver list.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataTypes.Enums;

namespace Absents;

/// <summary>A person's status row (absence, leave request) as the absence workflow projects it, with its approvers.</summary>
public class PersonStatus
{
    public int PersonStatusId { get; set; }
    public int PersonId { get; set; }
    public int ShiftTypeId { get; set; }
    public int? ContractId { get; set; }
    public DateOnly StartDate { get; set; }
    public DateOnly EndDate { get; set; }
    public TimeOnly? StartTime { get; set; }
    public TimeOnly? EndTime { get; set; }
    public DateOnly? DateOfRequest { get; set; }
    public bool IsUserRequest { get; set; }
    public double? ManualDayCount { get; set; }
    public int? CompensationWeekValue { get; set; }
    public string Note { get; set; }
    public eStatusStatus ApprovalStatus { get; set; }
    public List<LeaveRequestApprover> Approvers { get; set; } = new();
}
