using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// One shift of a person's duty-roster day: slot 1 to 3 of a DutyRoster row with its times, text, note and
    /// colours. A detached projection of the row, filled by the roster reader. In calendars it is an appointment;
    /// a slot without a start time (an absence, a day off) covers the whole day.
    /// </summary>
    public class WorkShift : IAppointment
    {
        public virtual int DutyRosterId { get; init; }
        /// <summary>The roster row (day entry) the shift belongs to.</summary>
        public ts_DataDutyRoster DailyEntry => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRoster_C, ts_DataDutyRoster>(DutyRosterId);
        /// <summary>The slot in the roster row, 1 to 3.</summary>
        public int ShiftNo { get; init; }
        /// <summary>Unique per shift and the same on every read: the roster row and the slot.</summary>
        public string Id => $"{DutyRosterId}-{ShiftNo}";
        public Date Date { get; init; }
        public virtual ts_DataContract Contract { get; init; }
        public virtual ts_DataContractDepartment ContractDepartment { get; init; }
        public TimeSpan? StartTime { get; init; }
        public TimeSpan? EndTime { get; init; }
        /// <summary>The text of the roster cell: the shift type's short name or the times.</summary>
        public string DisplayString { get; init; } = string.Empty;
        public string Note { get; init; }
        public int WorkingMinutes { get; init; }
        /// <summary>Whether the shift counts as working time, not as an absence or a day off.</summary>
        public bool IsWorkingTime { get; init; }
        /// <summary>The absence the shift books; null for a working shift.</summary>
        public IAbsentStatus AbsentShift { get; init; }
        public BackAndForeColor Colors { get; init; } = new BackAndForeColor();
        public BackAndForeColor NoteColors { get; init; } = new BackAndForeColor();
        public IList<ActivityWorkingTime> ActivityWorkingTimes { get; init; } = new List<ActivityWorkingTime>();

        public bool AllDay => StartTime == null;
        public DateTime Start => Period.Start;
        public DateTime End => Period.End;

        /// <summary>The shift's times on its day (an end not after the start lies on the next day); the day when it has no start time.</summary>
        private Zeitraum Period => StartTime is not { } start ? new Zeitraum(Date.ToDateTime())
            : EndTime is { } end ? new Zeitraum(Date.ToDateTime(), start, end)
            : new Zeitraum(Date.ToDateTime() + start, Date.ToDateTime() + start);

        #region IAppointment
        Zeitraum IAppointment.Period => Period;
        public string AppointmentSubject => DisplayString;
        public string Description => Note;
        public string Location => string.Empty;
        public string Category => nameof(WorkShift);
        public eAppStatus AppStatus => AbsentShift != null ? eAppStatus.Absent : eAppStatus.Normal;
        public string Key => nameof(WorkShift) + Id;
        public bool Highlight => false;
        public Image AppointmentImage => null;
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public string ToString(string format, IFormatProvider formatProvider) => $"{DisplayString} ({Date.ToString(null, formatProvider)})";
        #endregion

        public override string ToString() => $"{Contract?.Person} {Date} {DisplayString}";
    }
}
