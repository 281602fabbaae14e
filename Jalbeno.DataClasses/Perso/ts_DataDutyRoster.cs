using System;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A contract's duty-roster row of one day and roster type (table DutyRosters), holding up to three shifts.</summary>
    [ts_Table("DutyRosterId", "DutyRosters", "DutyRoster")]
    public class ts_DataDutyRoster : ts_DataBase, IDutyRoster
    {
        public int DutyRosterId => Get<int>("DutyRosterId");
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int DutyRosterTypeId { get => Get<int>("DutyRosterTypeId"); set => Set("DutyRosterTypeId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
        public Jalbeno.Framework.Tools.Date Date2 => Jalbeno.Framework.Tools.Date.FromDateTime(Date);
        /// <summary>The contract's work area assignment on the day.</summary>
        public ts_DataContractDepartment ContractDepartment => Contract?.GetContractDepartment(Date);
        public ts_DataRosterType DutyRosterType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRosterType_C, ts_DataRosterType>(DutyRosterTypeId);

        /// <summary>The shift of the slot; an empty shift when the slot is unused.</summary>
        public DutyDayShift GetShift(ts_Schicht shift)
        {
            var n = (int)shift;
            var typeId = Get<int?>("ShiftTypeId" + n) ?? 0;
            var type = typeId > 0 ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(typeId) : null;
            return new DutyDayShift(Date, shift, Get<TimeSpan?>("StartTime" + n), Get<TimeSpan?>("EndTime" + n), type,
                Get<string>("ShiftNote" + n), Get<int?>("WorkingMinutes" + n) ?? 0) { Row = this };
        }

        internal void SetShiftValue(ts_Schicht shift, string column, object value) => Set(column + (int)shift, value);
        internal T GetShiftValue<T>(ts_Schicht shift, string column) => Get<T>(column + (int)shift);

        /// <summary>Working minutes booked beside the shifts (MiscWorkingMinutes).</summary>
        public int OtherWorkingMinutes { get => Get<int>("MiscWorkingMinutes"); set => Set("MiscWorkingMinutes", value); }
        public int PaidOffWorkingMinutes { get => Get<int>("PaidOffWorkingMinutes"); set => Set("PaidOffWorkingMinutes", value); }
        /// <summary>The day's regular (debit) working minutes (DebitWorkingMinutes).</summary>
        public int RegularWorkingTimeMinutes { get => Get<int>("DebitWorkingMinutes"); set => Set("DebitWorkingMinutes", value); }
        public bool RegularWorkingTimeIsManual { get => Get<bool>("RegularWorkingTimeIsManual"); set => Set("RegularWorkingTimeIsManual", value); }
        public double HolidayCount { get => Get<double?>("HolidayCount") ?? 0; set => Set("HolidayCount", value); }
        public bool CalculateTimes { get => Get<bool>("CalculateTimes"); set => Set("CalculateTimes", value); }
        public bool CalculateHolidayCount { get => Get<bool>("CalculateHolidayCount"); set => Set("CalculateHolidayCount", value); }
        public bool HasNoBreak { get => Get<bool>("HasNoBreak"); set => Set("HasNoBreak", value); }
        /// <summary>The minutes worked on the day: the shifts' and the other working minutes.</summary>
        public int TotalWorkingMinutes => new DutyDay(this).TotalWorkingMinutes;
        /// <summary>The casts of the contract on the day.</summary>
        public System.Collections.Generic.IList<Dispo.ts_DataCast> Cast
            => LoadedCast ?? System.Linq.Enumerable.ToList(new Dispo.ts_DataCast_C(Connection ?? Global.ts_evt.aktConnection, new Dispo.CastFilter { Contracts = new[] { Contract }, Period = new Jalbeno.Framework.Tools.Zeitraum(Date.Date, Date.Date) }));
        /// <summary>The casts of the day read at once for many rows (<see cref="ts_DataDutyRoster_C.LoadCast"/>).</summary>
        internal System.Collections.Generic.IList<Dispo.ts_DataCast> LoadedCast { get; set; }
        /// <summary>The shifts of the row that hold times.</summary>
        public System.Collections.Generic.IEnumerable<IShift> GetWorkShifts() => new DutyDay(this).GetWorkShifts();
        /// <summary>The row's three shift slots.</summary>
        public System.Collections.Generic.IList<DutyDayShift> WorkShifts => new DutyDay(this).WorkShifts;

        /// <summary>
        /// The minutes less the statutory break due for the shifts' time (the longest break whose working time the
        /// shifts exceed); a day without break keeps its minutes, and no result is below 0.
        /// </summary>
        public static int SubtractPauseFromWorkingMinutes(int minutes, BreakRules breakRules, bool hasNoBreak, System.Collections.Generic.IEnumerable<IShift> shifts)
        {
            if (hasNoBreak || breakRules?.Break == null)
                return minutes;
            var total = (int)System.Linq.Enumerable.Sum(shifts, s => s?.Period?.GetTimeSpan().TotalMinutes ?? 0);
            var pause = System.Linq.Enumerable.Max(System.Linq.Enumerable.Where(breakRules.Break, b => total > b.AfterWorkingMinutes).Select(b => b.DurationMinutes).DefaultIfEmpty(0));
            return System.Math.Max(0, minutes - pause);
        }
        public int DayOffCredit { get => Get<int>("DayOffCredit"); set => Set("DayOffCredit", value); }
        public bool IsDayOffCreditManual { get => Get<bool>("IsDayOffCreditManual"); set => Set("IsDayOffCreditManual", value); }
        public double DayOffCount { get => Get<double>("DayOffCount"); set => Set("DayOffCount", value); }
        public bool IsDayOffCountManual { get => Get<bool>("IsDayOffCountManual"); set => Set("IsDayOffCountManual", value); }
        public bool IsVerified { get => Get<bool>("IsVerified"); set => Set("IsVerified", value); }

        /// <summary>Whether breaks are entered on the day (column WorkBreakSettings).</summary>
        public bool HasWorkBreakSettings => !string.IsNullOrEmpty(Get<string>("WorkBreakSettings"));
        /// <summary>The breaks entered on the day; null when none are.</summary>
        public DutyRosterWorkBreakSettings WorkBreakSettings
        {
            get => HasWorkBreakSettings ? Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString<DutyRosterWorkBreakSettings>(Get<string>("WorkBreakSettings")) : null;
            set => Set("WorkBreakSettings", value == null ? null : Jalbeno.Framework.Tools.ts_Serialization.SerializeToXmlString(typeof(DutyRosterWorkBreakSettings), value));
        }
        /// <summary>Whether break corridors are set on the day (column BreakCorridorSettings); set false, they are removed.</summary>
        public bool HasPauseCorridorSettings
        {
            get => !string.IsNullOrEmpty(Get<string>("BreakCorridorSettings"));
            set { if (!value) Set("BreakCorridorSettings", null); }
        }

        /// <summary>The columns of the day's data: the three shifts, the note and the settings of the day.</summary>
        private static readonly string[] DataColumns = new[] { "StartTime", "EndTime", "ShiftTypeId", "ShiftNote", "WorkingMinutes", "BackColor", "ForeColor",
                "NoteBackColor", "NoteForeColor", "ExemptionStatus" }.SelectMany(c => new[] { c + "1", c + "2", c + "3" })
            .Concat(new[] { "Note", "MiscWorkingMinutes", "HasNoBreak", "CalculateTimes", "WorkBreakSettings", "BreakCorridorSettings" }).ToArray();

        /// <summary>The cost unit working times of the row as read ahead by <see cref="ts_DataDutyRoster_C.LoadCostUnitWorkingTime"/>; null until then.</summary>
        public System.Collections.Generic.IList<ts_DataCostUnitWorkingTime> CostUnitWorkingTimes { get; internal set; }

        /// <summary>Whether the day lies in a roster period of its department whose status is a closed one.</summary>
        public bool IsInSickClosedStatus()
        {
            var department = ContractDepartment?.WorkArea?.Department;
            if (department == null) return false;
            return new DutyRosterRelease.ts_DataDutyRosterPeriod_C(Connection ?? ts_evt.aktConnection, new[] { department }, new Jalbeno.Framework.Tools.Zeitraum(Date, Date), false)
                .Any(n => n.Period.ContainsDate(Date) && (n.Status?.IsClosedStatus ?? false));
        }

        /// <summary>Whether the times of a shift were changed since the row was read.</summary>
        public bool ShiftTimesChanged => new[] { "StartTime1", "StartTime2", "StartTime3", "EndTime1", "EndTime2", "EndTime3" }.Any(IsChanged);

        /// <summary>Whether the day's data as read equal the current data of the other row.</summary>
        public bool CompareOriginalValueWith(ts_DataDutyRoster other)
            => other != null && DataColumns.All(c => Equals(GetOriginal<object>(c), other.GetValue(c)));

        /// <summary>A new row of the same contract and day in the other roster type, with all the day's data and times of this row.</summary>
        internal ts_DataDutyRoster CopyTo(ts_DataRosterType rosterType)
        {
            var copy = new ts_DataDutyRoster { Connection = Connection, Date = Date, ContractId = ContractId, DutyRosterTypeId = rosterType.DutyRosterTypeId };
            foreach (var column in DataColumns.Concat(new[] { "DebitWorkingMinutes", "RegularWorkingTimeIsManual", "HolidayCount", "CalculateHolidayCount", "PaidOffWorkingMinutes",
                         "DayOffCredit", "IsDayOffCreditManual", "DayOffCount", "IsDayOffCountManual", "IsVerified" }))
                copy.Set(column, GetValue(column));
            return copy;
        }

        /// <summary>Takes over the day's data (shifts, note, settings) of the other row.</summary>
        public void ApplyDataFrom(ts_DataDutyRoster source)
        {
            foreach (var column in DataColumns)
                Set(column, source.GetValue(column));
        }

        /// <summary>How the creditable working time of the time accounts counts when the hours of a day are calculated.</summary>
        public enum UseCreditableWorkingTime
        {
            No,
            Yes,
            /// <summary>Counted in any case.</summary>
            forceAug,
            /// <summary>Not counted in any case.</summary>
            forceAusnahme,
        }

        /// <summary>Whether a shift of the row has times.</summary>
        public bool HasArbeitszeit() => new[] { ts_Schicht.ts_S1, ts_Schicht.ts_S2, ts_Schicht.ts_S3 }.Any(n => GetShift(n).Period.HasValue);
        /// <summary>Whether a shift of the row has a shift type.</summary>
        public bool HasArbeitszeitTypen() => new[] { ts_Schicht.ts_S1, ts_Schicht.ts_S2, ts_Schicht.ts_S3 }.Any(n => GetShift(n).ShiftType != null);

        DutyDayShift IDutyRoster.GetWorkShift(ts_Schicht shift) => GetShift(shift);
        System.Collections.Generic.List<WorkTimeBlock> IDutyRoster.GetWorkBlocks() => new DutyDay(this).GetWorkBlocks();

        /// <summary>A stretch of work of a roster day: the times of a shift and the minutes paid for it.</summary>
        public class WorkTimeBlock
        {
            public WorkTimeBlock(Jalbeno.Framework.Tools.Zeitraum period, int paidWorkTime)
            {
                Period = period;
                PaidWorkTime = paidWorkTime;
            }

            public Jalbeno.Framework.Tools.Zeitraum Period { get; }
            public DateTime Start => Period.Start;
            public DateTime End => Period.End;
            /// <summary>The working minutes of the block (its length less the breaks).</summary>
            public int PaidWorkTime { get; }
            /// <summary>The breaks inside the block, in time order.</summary>
            public System.Collections.Generic.List<BreakData> Breaks { get; } = new System.Collections.Generic.List<BreakData>();
            /// <summary>The working minutes with the paid breaks inside the block.</summary>
            public int PaidWorkTimeWithUnplannedPaidBreak => PaidWorkTime + (int)System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where(Breaks, b => b.IsPaidBreak), b => b.Period.GetTimeSpan().TotalMinutes);
            /// <summary>The shift slots the block is made of.</summary>
            public System.Collections.Generic.List<IWorkShift> ShiftList { get; } = new System.Collections.Generic.List<IWorkShift>();
            public System.Collections.Generic.IEnumerable<IWorkShift> Shifts() => ShiftList;

            public override string ToString() => $"{Period} {PaidWorkTime}";
        }

        /// <summary>A break of a work block: its times and whether it is paid (counts as working time).</summary>
        public class BreakData
        {
            public BreakData(Jalbeno.Framework.Tools.Zeitraum period, bool isPaidBreak)
            {
                Period = period;
                IsPaidBreak = isPaidBreak;
            }

            public Jalbeno.Framework.Tools.Zeitraum Period { get; }
            public bool IsPaidBreak { get; }
        }

        /// <summary>
        /// The planning state of a shift (column ExemptionStatus1..3). Plan (0) is a planned shift; an absence booked
        /// through an approval keeps the approval's state (the byte values of eStatusStatus). The values are chosen here.
        /// </summary>
        public enum PlanningStatus : byte
        {
            Plan = 0,
            Planned = 1,
            Inquiry = 0x03,
            Request = 0x05,
            Conditionally = 0x07,
            Approved = 0x0A,
            WithCertificate = 0x0B,
            WithoutCertificate = 0x0C,
            Absent = 0x0F,
            Rejected = 0x64,
            Canceled = 0x69,
        }
    }
}
