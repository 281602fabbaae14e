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
        public int DayOffCredit { get => Get<int>("DayOffCredit"); set => Set("DayOffCredit", value); }
        public bool IsDayOffCreditManual { get => Get<bool>("IsDayOffCreditManual"); set => Set("IsDayOffCreditManual", value); }
        public double DayOffCount { get => Get<double>("DayOffCount"); set => Set("DayOffCount", value); }
        public bool IsDayOffCountManual { get => Get<bool>("IsDayOffCountManual"); set => Set("IsDayOffCountManual", value); }
        public bool IsVerified { get => Get<bool>("IsVerified"); set => Set("IsVerified", value); }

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

            public override string ToString() => $"{Period} {PaidWorkTime}";
        }
    }
}
