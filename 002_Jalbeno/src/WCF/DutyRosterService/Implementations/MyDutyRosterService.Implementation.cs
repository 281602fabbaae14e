/*
 * Defines plain data shapes for duty roster operations: date-range and single-date requests, a
 * per-day roster entry with flags, counts, minute totals and optional shifts, and add and edit
 * messages pairing a date with a shift value, the edit one adding a shift id.
 */
using TS_Data.DutyRosterModule;

namespace Jalbeno.WCF.DutyRosterService.Implementations
{
    public record GetDutyRosterEntries(DateOnly Start, DateOnly End);
    /// <summary>
    /// As a positional record with a lowercase parameter, the generated property is also named
    /// date, so anything binding by name sees that spelling.
    /// </summary>
    public record GetMyDutyRosterEntriesRequest(DateOnly date);

    public class DutyRosterDto
    {
        public int DutyRosterId { get; set; }
        public DateOnly Date { get; set; }
        public int ContractId { get; set; }
        public string? Note { get; set; }
        public float? HolidayCount { get; set; }
        public int? Uc { get; set; }
        public int DutyRosterTypeId { get; set; }
        public bool CalculateTimes { get; set; }
        /// <summary>
        /// Minute totals here and below are short, so each caps at 32,767 minutes.
        /// </summary>
        public short DebitWorkingMinutes { get; set; }
        public bool CalculateHolidayCount { get; set; }
        public bool HasNoBreak { get; set; }
        public short MiscWorkingMinutes { get; set; }
        public int DayOffCredit { get; set; }
        public bool RegularWorkingTimeIsManual { get; set; }
        public bool IsPostedHealthy { get; set; }
        public bool IsDayOffCreditManual { get; set; }
        public string? BreakCorridorSettings { get; set; }
        public bool IsDayOffCountManual { get; set; }
        public float DayOffCount { get; set; }
        public string? WorkBreakSettings { get; set; }
        public short PaidOffWorkingMinutes { get; set; }
        public bool IsVerified { get; set; }

        public string? StatusName { get; set; }
        public bool IsEditable { get; set; }
        /// <summary>
        /// Null and an empty sequence are both possible, so callers must check for null before
        /// enumerating.
        /// </summary>
        public IEnumerable<DutyRosterShiftDto>? Shifts { get; set; }
    }

    public class AddDutyRosterShift
    {
        public DateOnly Date { get; set; }
        public DutyRosterShiftDto? Value { get; set; }
    }

    public class EditDutyRosterShift
    {
        public DateOnly Date { get; set; }
        public int ShiftId { get; set; }
        public DutyRosterShiftDto? Value { get; set; }
    }
}
