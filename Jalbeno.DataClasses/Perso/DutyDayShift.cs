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
    /// </summary>
    public class DutyDayShift : IWorkShift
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
        }

        public DateTime Day { get; }
        public ts_Schicht ShiftNo { get; }
        /// <summary>The roster row the slot was read from; setters write back to it.</summary>
        internal ts_DataDutyRoster Row { get; init; }

        private void Write(string column, object value) => Row?.SetShiftValue(ShiftNo, column, value);

        public TimeSpan? StartTime { get; private set; }
        public TimeSpan? EndTime { get; private set; }
        public ts_DataAZTypen ShiftType { get => m_shiftType; set { m_shiftType = value; Write("ShiftTypeId", value?.ShiftTypeId ?? 0); } }
        private ts_DataAZTypen m_shiftType;
        public string Note { get => m_note; set { m_note = value; Write("ShiftNote", value); } }
        private string m_note;
        public int WorkingMinutes { get => m_workingMinutes; set { m_workingMinutes = value; Write("WorkingMinutes", value); } }
        private int m_workingMinutes;
        public bool IsEmpty => StartTime == null && ShiftType == null;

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

        public DateTime? Start => Period?.Start;
        public DateTime? End => Period?.End;
        public IAbsentStatus AbsentShift => ShiftType;

        public override string ToString() => ShiftType?.Code ?? (Period is { } p ? $"{p.Start:t}-{p.End:t}" : string.Empty);

        public string DisplayString => ToString();
        public ts_DataTimeAccount TimeAccount => ShiftType?.TimeAccount;
        public Date Date => new Date(Day);
        public ts_Schicht Shift => ShiftNo;
    }
}
