using System;
using System.Drawing;
using Jalbeno.Framework;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Slot 1 to 3 of a duty-roster day (<see cref="DutyDay.GetWorkShift"/>): start and end time (an end not after
    /// the start lies on the next day), note, shift type. An unused slot is empty: no times, no type.
    /// As a <see cref="WorkShift"/> (what calendars and the Exchange synchronisation read) it holds the slot as read
    /// from the row; the members of the slot itself follow later changes.
    /// </summary>
    public class DutyDayShift : WorkShift, IWorkShift
    {
        public DutyDayShift(DateTime day, ts_Schicht shiftNo, TimeSpan? startTime, TimeSpan? endTime, ts_DataAZTypen shiftType, string note, int workingMinutes)
        {
            Day = day.Date;
            ShiftNo = shiftNo;
            StartTime = startTime;
            EndTime = endTime;
            ShiftType = shiftType;
            Note = note;
            WorkingMinutes = workingMinutes;
            base.ShiftNo = (int)shiftNo;
            base.Date = new Date(Day);
            base.StartTime = startTime;
            base.EndTime = endTime;
            base.Note = note;
            base.WorkingMinutes = workingMinutes;
            base.IsWorkingTime = startTime.HasValue;
            base.AbsentShift = shiftType;
            base.DisplayString = DisplayString;
        }

        public DateTime Day { get; }
        public new ts_Schicht ShiftNo { get; }
        /// <summary>The roster row the slot was read from; setters write back to it.</summary>
        internal ts_DataDutyRoster Row
        {
            get => m_row;
            init
            {
                m_row = value;
                base.Colors = Colors;
                base.NoteColors = NoteColors;
            }
        }
        private readonly ts_DataDutyRoster m_row;

        public override int DutyRosterId => Row?.DutyRosterId ?? 0;
        public override Personal.ts_DataContract Contract => Row?.Contract;
        public override Personal.ts_DataContractDepartment ContractDepartment => Row?.ContractDepartment;

        private void Write(string column, object value) => Row?.SetShiftValue(ShiftNo, column, value);

        public new TimeSpan? StartTime { get; private set; }
        public new TimeSpan? EndTime { get; private set; }
        public ts_DataAZTypen ShiftType { get => m_shiftType; set { m_shiftType = value; Write("ShiftTypeId", value?.ShiftTypeId ?? 0); } }
        private ts_DataAZTypen m_shiftType;
        public new string Note { get => m_note; set { m_note = value; Write("ShiftNote", value); } }
        private string m_note;
        public new int WorkingMinutes { get => m_workingMinutes; set { m_workingMinutes = value; Write("WorkingMinutes", value); } }
        private int m_workingMinutes;
        public bool IsEmpty => StartTime == null && ShiftType == null;
        /// <summary>Whether the slot is working time (it has times).</summary>
        public new bool IsWorkingTime => Period.HasValue;
        /// <summary>Whether the slot's type is an absence (a type that makes the person unavailable).</summary>
        public bool IsAbsenceType => ShiftType?.IsAbsent == true;
        /// <summary>The slot's planning state (ExemptionStatus of the row).</summary>
        public ts_DataDutyRoster.PlanningStatus PlanningStatus
        {
            get => (ts_DataDutyRoster.PlanningStatus)(Row?.GetShiftValue<byte?>(ShiftNo, "ExemptionStatus") ?? 0);
            set => Write("ExemptionStatus", (byte)value);
        }

        /// <summary>The shift's times; set, only the times of day are kept (no end when start and end are equal).</summary>
        public Zeitraum? Period
        {
            get => StartTime is not { } start ? null
                : EndTime is { } end ? new Zeitraum(Day, start, end) : new Zeitraum(Day + start, Day + start);
            set
            {
                StartTime = value?.Start.TimeOfDay;
                EndTime = value is { } p && p.End > p.Start ? p.End.TimeOfDay : null;
                Write("StartTime", StartTime);
                Write("EndTime", EndTime);
            }
        }

        /// <summary>The slot's colours (BackColor/ForeColor of the row).</summary>
        public BackAndForeColor ColorsRaw
        {
            get => Row == null ? new BackAndForeColor() : new BackAndForeColor(ToColor(Row.GetShiftValue<int?>(ShiftNo, "BackColor")), ToColor(Row.GetShiftValue<int?>(ShiftNo, "ForeColor")));
            set
            {
                Write("BackColor", value == null || value.BackColor.IsEmpty ? null : value.BackColor.ToArgb());
                Write("ForeColor", value == null || value.ForeColor.IsEmpty ? null : value.ForeColor.ToArgb());
            }
        }

        private static Color ToColor(int? argb) => argb is { } c ? Color.FromArgb(c) : Color.Empty;

        /// <summary>The colours the slot shows: its own where set, else those of its shift type.</summary>
        public new BackAndForeColor Colors => ColorsRaw is { } raw && !raw.BackColor.IsEmpty ? raw : ShiftType?.Colors ?? new BackAndForeColor();
        /// <summary>The colours the slot shows: <see cref="Colors"/>, else those of the contract's work area.</summary>
        public BackAndForeColor GetColors(Personal.ts_DataContractDepartment persoContract)
            => !Colors.BackColor.IsEmpty || persoContract == null ? Colors : new BackAndForeColor(persoContract.BackColor, persoContract.ForeColor);
        /// <summary>The colours the slot is printed in: none (white on black text) when the layout prints without colours.</summary>
        public BackAndForeColor GetPrintColor(Personal.ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
            => layout != null && layout.PrintWithoutColors ? new BackAndForeColor(Color.White, Color.Black) : GetColors(persoContract);
        /// <summary>The colours of the slot's note (NoteBackColor/NoteForeColor of the row).</summary>
        public new BackAndForeColor NoteColors => Row == null ? new BackAndForeColor()
            : new BackAndForeColor(ToColor(Row.GetShiftValue<int?>(ShiftNo, "NoteBackColor")), ToColor(Row.GetShiftValue<int?>(ShiftNo, "NoteForeColor")));

        /// <summary>Whether the other slot has the same times and shift type (an empty slot equals a missing one).</summary>
        public bool ComparePeriodAndShift(DutyDayShift other)
            => other == null ? IsEmpty : Nullable.Equals(Period, other.Period) && ShiftType?.ShiftTypeId == other.ShiftType?.ShiftTypeId;

        /// <summary>The font the slot shows in.</summary>
        public FontStyle FontStyle => FontStyle.Regular;

        /// <summary>Empties the slot's times and minutes; with <paramref name="clearShiftType"/> also its type and colours, with <paramref name="clearNote"/> its note.</summary>
        public void ClearShift(bool clearShiftType = true, bool clearNote = true)
        {
            Period = null;
            WorkingMinutes = 0;
            if (clearShiftType)
            {
                ShiftType = null;
                ColorsRaw = new BackAndForeColor();
            }
            if (clearNote)
                Note = null;
        }

        public new DateTime? Start => Period?.Start;
        public new DateTime? End => Period?.End;
        public new IAbsentStatus AbsentShift => ShiftType;

        public override string ToString() => ShiftType?.Code ?? (Period is { } p ? $"{p.Start:t}-{p.End:t}" : string.Empty);

        public new string DisplayString => ToString();
        public ts_DataTimeAccount TimeAccount => ShiftType?.TimeAccount;
        public new Date Date => new Date(Day);
        public ts_Schicht Shift => ShiftNo;
    }
}
