/*
 * Holds one shift taken from a DutyRoster slot. DutyRoster.GetDutyShifts sets every property here,
 * and ShiftOrder from that method is the slot number 1 to 3.
 */
namespace Jalbeno.Data.Models
{
    public partial class DutyShift
    {
        /// <summary>
        /// The null! initializer only silences nullable warnings; the property stays null until a
        /// value is assigned.
        /// </summary>
        public DutyRoster DutyRoster { get; set; } = null!;
        public int DutyRosterId { get; set; }
        public byte ShiftOrder { get; set; }
        public TimeOnly? StartTime { get; set; }
        public TimeOnly? EndTime { get; set; }
        public int ShiftTypeId { get; set; }
        public string? ShiftNote { get; set; }
        public int? BackColor { get; set; }
        public int? ForeColor { get; set; }
        public int? NoteBackColor { get; set; }
        public int? NoteForeColor { get; set; }

        public ShiftType ShiftType { get; set; } = null!;
        public short WorkingMinutes { get; set; }
    }
}
