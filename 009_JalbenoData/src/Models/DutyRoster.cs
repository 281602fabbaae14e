/*
 * Holds a roster row with a Date, a ContractId and up to three shift slots. Each slot is stored as
 * its own set of numbered columns (StartTime1..3, ShiftTypeId1..3 and so on), and the class
 * exposes the slots as a list of DutyShift objects. On first read, DutyShifts runs GetDutyShifts,
 * which checks slots 1, 2 and 3 in that order. For each slot in use it builds a DutyShift that
 * copies the slot's values and links back to this roster. The list is then cached in _dutyShifts,
 * so later edits to the slot properties do not show up in it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.DataTypes;

namespace Jalbeno.Data.Models
{
    public partial class DutyRoster
    {
        /// <summary>
        /// Cache for DutyShifts, where null means not built yet. Nothing here resets it, so after
        /// the first read it keeps the shifts as they were at that moment.
        /// </summary>
        private IList<DutyShift> _dutyShifts = null;
        /// <summary>
        /// NotMapped keeps the derived list out of the database mapping, so the shifts are stored
        /// only through the numbered slot columns.
        /// </summary>
        [NotMapped]
        public IList<DutyShift> DutyShifts
        {
            get
            {
                // GetDutyShifts is a lazy iterator, so ToList runs it once here. Handing out the
                // iterator itself would create new DutyShift objects on every enumeration.
                if (_dutyShifts == null)
                {
                    _dutyShifts = GetDutyShifts().ToList();
                }
                return _dutyShifts;
            }
        }

        /// <summary>
        /// Yields one DutyShift per used slot, slot 1 first. ShiftOrder carries the slot number,
        /// not the position in the result: with only slot 2 in use, the list holds one shift whose
        /// ShiftOrder is 2. With no slot in use, DutyShifts is an empty list, not null.
        /// </summary>
        private IEnumerable<DutyShift> GetDutyShifts()
        {
            // A slot counts as used when it has a start time or a shift type above 0. A slot with
            // only an end time, a note or colours set is skipped.
            if (this.StartTime1.HasValue || this.ShiftTypeId1 > 0)
            {
                // ShiftType is read from ShiftTypeId1Navigation when the list is built and is not
                // refreshed afterwards.
                yield return new DutyShift()
                {
                    DutyRoster = this,
                    DutyRosterId = this.DutyRosterId,
                    ShiftOrder = 1,
                    StartTime = this.StartTime1,
                    EndTime = this.EndTime1,
                    ShiftTypeId = this.ShiftTypeId1,
                    ShiftNote = this.ShiftNote1,
                    WorkingMinutes = this.WorkingMinutes1,
                    BackColor = this.BackColor1,
                    ForeColor = this.ForeColor1,
                    NoteBackColor = this.NoteBackColor1,
                    NoteForeColor = this.NoteForeColor1,
                    ShiftType = this.ShiftTypeId1Navigation,
                };
            }
            if (this.StartTime2.HasValue || this.ShiftTypeId2 > 0)
            {
                yield return new DutyShift()
                {
                    DutyRoster = this,
                    DutyRosterId = this.DutyRosterId,
                    ShiftOrder = 2,
                    StartTime = this.StartTime2,
                    EndTime = this.EndTime2,
                    ShiftTypeId = this.ShiftTypeId2,
                    ShiftNote = this.ShiftNote2,
                    WorkingMinutes = this.WorkingMinutes2,
                    BackColor = this.BackColor2,
                    ForeColor = this.ForeColor2,
                    NoteBackColor = this.NoteBackColor2,
                    NoteForeColor = this.NoteForeColor2,
                    ShiftType = this.ShiftTypeId2Navigation,
                };
            }
            if (this.StartTime3.HasValue || this.ShiftTypeId3 > 0)
            {
                yield return new DutyShift()
                {
                    DutyRoster = this,
                    DutyRosterId = this.DutyRosterId,
                    ShiftOrder = 3,
                    StartTime = this.StartTime3,
                    EndTime = this.EndTime3,
                    ShiftTypeId = this.ShiftTypeId3,
                    ShiftNote = this.ShiftNote3,
                    WorkingMinutes = this.WorkingMinutes3,
                    BackColor = this.BackColor3,
                    ForeColor = this.ForeColor3,
                    NoteBackColor = this.NoteBackColor3,
                    NoteForeColor = this.NoteForeColor3,
                    ShiftType = this.ShiftTypeId3Navigation,
                };
            }
        }

        public int DutyRosterId { get; set; }
        public DateOnly Date { get; set; }
        public int ContractId { get; set; }
        /// <summary>
        /// Per-slot columns come in matching sets suffixed 1 to 3, and GetDutyShifts copies each
        /// set by hand. A new per-slot column therefore has to be added and copied for all three
        /// slots.
        /// </summary>
        public TimeOnly? StartTime1 { get; set; }
        public TimeOnly? EndTime1 { get; set; }
        public TimeOnly? StartTime2 { get; set; }
        public TimeOnly? EndTime2 { get; set; }
        public TimeOnly? StartTime3 { get; set; }
        public TimeOnly? EndTime3 { get; set; }
        /// <summary>
        /// A ShiftTypeId of 0 or below makes GetDutyShifts treat its slot as unused unless that
        /// slot has a start time.
        /// </summary>
        public int ShiftTypeId1 { get; set; }
        public int ShiftTypeId2 { get; set; }
        public string ShiftNote1 { get; set; }
        public string Note { get; set; }
        public float? HolidayCount { get; set; }
        public DateTime Lm { get; set; }
        public int? Um { get; set; }
        public DateTime Lc { get; set; }
        public int? Uc { get; set; }
        public int DutyRosterTypeId { get; set; }
        public bool CalculateTimes { get; set; }
        public short DebitWorkingMinutes { get; set; }
        public int? BackColor1 { get; set; }
        public int? BackColor2 { get; set; }
        public int? BackColor3 { get; set; }
        public bool CalculateHolidayCount { get; set; }
        public byte ExemptionStatus1 { get; set; }
        public byte ExemptionStatus2 { get; set; }
        public bool HasNoBreak { get; set; }
        public short MiscWorkingMinutes { get; set; }
        public short WorkingMinutes1 { get; set; }
        public short WorkingMinutes2 { get; set; }
        public string ShiftNote2 { get; set; }
        public string ShiftNote3 { get; set; }
        public int? ForeColor1 { get; set; }
        public int? ForeColor2 { get; set; }
        public int? ForeColor3 { get; set; }
        public int DayOffCredit { get; set; }
        public bool RegularWorkingTimeIsManual { get; set; }
        public byte ExemptionStatus3 { get; set; }
        public bool IsPostedHealthy { get; set; }
        public short WorkingMinutes3 { get; set; }
        public bool IsDayOffCreditManual { get; set; }
        public string BreakCorridorSettings { get; set; }
        public int? NoteBackColor1 { get; set; }
        public int? NoteBackColor2 { get; set; }
        public int? NoteBackColor3 { get; set; }
        public int? NoteForeColor1 { get; set; }
        public int? NoteForeColor2 { get; set; }
        public int? NoteForeColor3 { get; set; }
        public bool IsDayOffCountManual { get; set; }
        public float DayOffCount { get; set; }
        public string WorkBreakSettings { get; set; }
        public short PaidOffWorkingMinutes { get; set; }
        public bool IsVerified { get; set; }
        public int ShiftTypeId3 { get; set; }

        public virtual Contract Contract { get; set; }
        public virtual DutyRosterType DutyRosterType { get; set; }
        public virtual ShiftType ShiftTypeId1Navigation { get; set; }
        public virtual ShiftType ShiftTypeId2Navigation { get; set; }
        public virtual ShiftType ShiftTypeId3Navigation { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new roster can be enumerated without a null check.
        /// </summary>
        public virtual ICollection<CostUnitWorkingTime> CostUnitWorkingTimes { get; set; } = new List<CostUnitWorkingTime>();
    }
}
