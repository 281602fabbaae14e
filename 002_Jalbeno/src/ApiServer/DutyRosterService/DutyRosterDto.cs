/*
 * Defines the request and response shapes for duty roster calls: a date-range query, a single-date
 * query, one day's roster with its shifts and warnings, and payloads that add or edit a shift on a
 * date.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using TS_Data.DutyRosterModule;

namespace Jalbeno.ApiServer.DutyRosterService;

public record GetDutyRosterEntries(DateOnly Start, DateOnly End);

public record GetMyDutyRosterEntriesRequest(DateOnly date);

public class DutyRosterDto
{
    public int DutyRosterId { get; set; }
    public DateOnly Date { get; set; }
    public int ContractId { get; set; }
    public string? Note { get; set; }
    public int DebitWorkingMinutes { get; set; }
    public int WorkingMinutes { get; set; }
    public bool IsVerified { get; set; }
    public string? StatusName { get; set; }
    public bool IsEditable { get; set; }
    /// <summary>
    /// Null and empty are distinct states here; the class does not turn one into the other.
    /// </summary>
    public IEnumerable<DutyRosterShiftDto>? Shifts { get; set; }
    public List<DutyRosterEntryWarning>? Warnings { get; set; }
}

public class AddDutyRosterShift
{
    public DateOnly Date { get; set; }
    /// <summary>
    /// The property is declared non-nullable but has no initializer, so it stays null if the
    /// payload omits it.
    /// </summary>
    public DutyRosterShiftDto Value { get; set; }
}

public class EditDutyRosterShift
{
    public DateOnly Date { get; set; }
    /// <summary>
    /// Unlike AddDutyRosterShift, this payload also carries the id of an existing shift.
    /// </summary>
    public int ShiftId { get; set; }
    public DutyRosterShiftDto Value { get; set; }
}
