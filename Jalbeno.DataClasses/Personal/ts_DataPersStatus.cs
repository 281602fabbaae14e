using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// An absence or other status of a person for a span of days, optionally with start and end time on the first
    /// and last day (table PersonStatuses).
    /// </summary>
    [ts_Table("PersonStatusId", "PersonStatuses", "PersonStatus")]
    public class ts_DataPersStatus : ts_DataBase, Jalbeno.Framework.IAppointment
    {
        public int PersonStatusId => Get<int>("PersonStatusId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int? ContractId { get => Get<int?>("ContractId"); set => Set("ContractId", value); }
        public int ShiftTypeId { get => Get<int>("ShiftTypeId"); set => Set("ShiftTypeId", value); }
        public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value.Date); }
        public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value.Date); }
        public TimeSpan? StartTime { get => Get<TimeSpan?>("StartTime"); set => Set("StartTime", value); }
        public TimeSpan? EndTime { get => Get<TimeSpan?>("EndTime"); set => Set("EndTime", value); }
        public eStatusStatus StatusStatus { get => Get<eStatusStatus>("ApprovalStatus"); set => Set("ApprovalStatus", (short)value); }
        public DateTime? DateOfRequest { get => Get<DateTime?>("DateOfRequest"); set => Set("DateOfRequest", value?.Date); }
        /// <summary>The text of the entry (its note).</summary>
        public string Summary { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>The number of days counted for the entry, when set by hand.</summary>
        public double? ManualDayCount { get => Get<double?>("ManualDayCount"); set => Set("ManualDayCount", value); }
        /// <summary>The week the entry compensates, stored as year * 100 + week.</summary>
        public int? CompensationWeekValue { get => Get<int?>("CompensationWeekValue"); set => Set("CompensationWeekValue", value); }

        public YearWeek? CompensationWeek
        {
            get => CompensationWeekValue is int v ? new YearWeek(v / 100, v % 100) : null;
            set => CompensationWeekValue = value.HasValue ? value.Value.Year * 100 + value.Value.Week : null;
        }

        public bool IsCompensation => CompensationWeekValue.HasValue;
        public bool IsCanceled => StatusStatus >= eStatusStatus.rejected;
        /// <summary>Not approved yet: an inquiry, a request or a conditional approval.</summary>
        public bool IsUnconfirmed => StatusStatus < eStatusStatus.approved;

        /// <summary>From the start time of the first day (midnight without one) to the end time of the last (its end without one).</summary>
        public DateTime Start { get => StartDate.Date + (StartTime ?? TimeSpan.Zero); set { StartDate = value.Date; StartTime = value.TimeOfDay; } }
        public DateTime End { get => EndTime.HasValue ? EndDate.Date + EndTime.Value : EndDate.Date.AddDays(1).AddTicks(-1); set { EndDate = value.Date; EndTime = value == value.Date.AddDays(1).AddTicks(-1) ? null : value.TimeOfDay; } }
        public Zeitraum Period => new Zeitraum(Start, End);

        public string DisplayPeriod
        {
            get
            {
                string Part(DateTime day, TimeSpan? time) => day.ToString("d") + (time.HasValue ? " " + (day + time.Value).ToString("t") : string.Empty);
                return StartDate == EndDate && StartTime == null && EndTime == null ? StartDate.ToString("d") : Part(StartDate, StartTime) + " - " + Part(EndDate, EndTime);
            }
        }

        /// <summary>The days counted for the entry: the manual count, else the calendar days it spans.</summary>
        public double Days => ManualDayCount ?? (EndDate.Date - StartDate.Date).Days + 1;

        /// <summary>The calendar days the entry shares with the period.</summary>
        public double GetOverlappingDaysByDatePeriod(Zeitraum period)
        {
            var start = StartDate.Date > period.Start.Date ? StartDate.Date : period.Start.Date;
            var end = EndDate.Date < period.End.Date ? EndDate.Date : period.End.Date;
            return end < start ? 0 : (end - start).Days + 1;
        }

        /// <summary>
        /// The counted days that fall into the period: all of <see cref="Days"/> for an entry inside it, else the
        /// shared calendar days in proportion (so a manual count is spread evenly over the entry's days).
        /// </summary>
        public double GetOverlappingDaysByDateTimePeriode(Zeitraum period)
        {
            var span = (EndDate.Date - StartDate.Date).Days + 1;
            var shared = GetOverlappingDaysByDatePeriod(period);
            return shared >= span ? Days : Days * shared / span;
        }

        public ts_DataPerson Person
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
            set => PersonId = value.PersonId;
        }

        public ts_DataContract Contract
        {
            get => ContractId == null ? null : ts_evt.DataCache.GetLoadedRow<ts_DataContract_C, ts_DataContract>(Connection, ContractId.Value);
            set => ContractId = value?.ContractId;
        }

        public ts_DataAZTypen StatusTyp
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(ShiftTypeId);
            set => ShiftTypeId = value.ShiftTypeId;
        }

        public ts_DataPerson person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>The subject of the status as an appointment: its note, else its type's name.</summary>
        public string AppointmentSubject => string.IsNullOrEmpty(Summary) ? StatusTyp?.Name : Summary;

        /// <summary>The status's times on the day, as "start-end" ("" when it covers the whole day or misses it).</summary>
        public string GetTimesOnReferenceDate(Date day)
        {
            var dayStart = day.ToDateTime().Date;
            var dayEnd = dayStart.AddDays(1).AddTicks(-1);
            var start = Start > dayStart ? Start : dayStart;
            var end = End < dayEnd ? End : dayEnd;
            if (start >= end || start == dayStart && end == dayEnd) return string.Empty;
            return start.ToString("t") + "-" + end.ToString("t");
        }
    
        #region IAppointment (a status of a person in a calendar: its type, coloured as the type)
        string Jalbeno.Framework.IAppointment.Description => Summary;
        string Jalbeno.Framework.IAppointment.Location => null;
        string Jalbeno.Framework.IAppointment.Category => StatusTyp?.Name;
        Jalbeno.Framework.eAppStatus Jalbeno.Framework.IAppointment.AppStatus => IsCanceled ? Jalbeno.Framework.eAppStatus.Storniert : Jalbeno.Framework.eAppStatus.Absent;
        string Jalbeno.Framework.IAppointment.Key => "PersStatus" + PersonStatusId;
        Jalbeno.Framework.BackAndForeColor Jalbeno.Framework.IAppointment.Colors => StatusTyp is { } t ? new Jalbeno.Framework.BackAndForeColor(t.BackColor, t.ForeColor) : new Jalbeno.Framework.BackAndForeColor();
        bool Jalbeno.Framework.IAppointment.Highlight => false;
        bool Jalbeno.Framework.IAppointment.AllDay => !StartTime.HasValue && !EndTime.HasValue;
        System.Drawing.Image Jalbeno.Framework.IAppointment.AppointmentImage => null;
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToString();
        #endregion

        /// <summary>The colours of the status's type.</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => StatusTyp is { } type ? new Jalbeno.Framework.BackAndForeColor(type.BackColor, type.ForeColor) : new Jalbeno.Framework.BackAndForeColor();

        /// <summary>
        /// What the entry says on a day: the person's name, the status type, the hours when the entry begins or ends that
        /// day, the note in brackets (each when asked for).
        /// </summary>
        public string GetInfoByDate(Date date, bool withName, bool withStatusType, bool withNote)
        {
            var day = date.ToDateTime().Date;
            var parts = new System.Collections.Generic.List<string>();
            if (withName) parts.Add(Person?.Fullname);
            if (withStatusType) parts.Add(StatusTyp?.Name);
            var startsThatDay = StartTime.HasValue && StartDate.Date == day;
            var endsThatDay = EndTime.HasValue && EndDate.Date == day;
            if (startsThatDay || endsThatDay)
                parts.Add($"{(startsThatDay ? Start : day):t}-{(endsThatDay ? End : day.AddDays(1).AddMinutes(-1)):t}");
            if (withNote && !string.IsNullOrEmpty(Summary)) parts.Add($"({Summary})");
            return string.Join(" ", System.Linq.Enumerable.Where(parts, n => !string.IsNullOrEmpty(n)));
        }
    }
}
