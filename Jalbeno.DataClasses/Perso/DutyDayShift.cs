using System;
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
        public TimeSpan? StartTime { get; }
        public TimeSpan? EndTime { get; }
        public ts_DataAZTypen ShiftType { get; }
        public string Note { get; }
        public int WorkingMinutes { get; }
        public bool IsEmpty => StartTime == null && ShiftType == null;

        public Zeitraum? Period => StartTime is not { } start ? null
            : EndTime is { } end ? new Zeitraum(Day, start, end) : new Zeitraum(Day + start, Day + start);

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
