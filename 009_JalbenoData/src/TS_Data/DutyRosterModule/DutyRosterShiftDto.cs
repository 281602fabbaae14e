/*
 * Carries one shift of a duty roster day: times, shift type, colors, note and exemption status; in
 * Update, Utils uses DutyRosterShiftId as the slot number, 1 to 3.
 */
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Models;

namespace TS_Data.DutyRosterModule;

public class DutyRosterShiftDto
{
    public int DutyRosterShiftId { get; set;  }
    public TimeOnly? StartTime { get; set; }
    public TimeOnly? EndTime { get; set; }
    public string BackColor { get; set; }
    public string ForeColor { get; set; }

    public int ShiftTypeId { get; set; }

    public string NoteForeColor { get; set; }
    public byte ExemptionStatus { get; set; }


    public string ShiftNote { get; set; }

    public string NoteBackColor { get; set; }
}
