using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One day of a contract's duty roster: the roster row with its three shift slots.</summary>
    public class DutyDay : IDataDienstplanEintrag
    {
        private readonly Dictionary<ts_Schicht, DutyDayShift> m_shifts = new Dictionary<ts_Schicht, DutyDayShift>();

        public DutyDay(ts_DataDutyRoster dutyRoster)
        {
            DutyRoster = dutyRoster ?? throw new ArgumentNullException(nameof(dutyRoster));
        }

        /// <summary>The day of a stored roster row (a ts_DataDutyRoster).</summary>
        public DutyDay(IDutyRoster dutyRoster) : this((ts_DataDutyRoster)dutyRoster) { }

        /// <summary>A new (unsaved) day of the contract's roster of the type.</summary>
        public DutyDay(Date date, ts_DataRosterType rosterType, ts_DataContract contract)
            : this(NewRow(date, rosterType, contract)) { }

        /// <summary>A new (unsaved) day of the contract's work plan holding only absences.</summary>
        public DutyDay(Date date, ts_DataContract contract, IList<AbsentWorkShift> absentWorkShifts)
            : this(date, ts_DataRosterType_C.GetArbeitsplan(), contract)
        {
            ArtisticAbsentWorkShift = absentWorkShifts;
        }

        private static ts_DataDutyRoster NewRow(Date date, ts_DataRosterType rosterType, ts_DataContract contract)
        {
            var row = ts_evt.DataCache.GetDataNew<ts_DataDutyRoster_C, ts_DataDutyRoster>();
            row.Date = date.ToDateTime();
            row.ContractId = contract.ContractId;
            if (rosterType != null)
                row.DutyRosterTypeId = rosterType.DutyRosterTypeId;
            return row;
        }

        /// <summary>The person's absences on the day (artistic rosters); null when none were loaded.</summary>
        public IList<AbsentWorkShift> ArtisticAbsentWorkShift { get; set; }

        public ts_DataDutyRoster DutyRoster { get; }
        public DateTime Date { get => DutyRoster.Date; set => DutyRoster.Date = value; }
        public Date Date2 => new Date(DutyRoster.Date);
        public ts_DataContract Contract { get => DutyRoster.Contract; set => DutyRoster.ContractId = value?.ContractId ?? 0; }
        public int ContractId => DutyRoster.ContractId;
        public int DutyRosterTypeId => DutyRoster.DutyRosterTypeId;

        /// <summary>The shift of the slot (1 to 3); an empty shift when the slot is unused.</summary>
        public DutyDayShift GetWorkShift(ts_Schicht shift)
        {
            if (!m_shifts.TryGetValue(shift, out var result))
                m_shifts[shift] = result = DutyRoster.GetShift(shift);
            return result;
        }

        public IList<DutyDayShift> WorkShifts => new[] { ts_Schicht.ts_S1, ts_Schicht.ts_S2, ts_Schicht.ts_S3 }.Select(GetWorkShift).ToList();

        /// <summary>The used shifts of the day in slot order.</summary>
        public IEnumerable<IShift> GetWorkShifts() => WorkShifts.Where(n => !n.IsEmpty);

        public override string ToString() => $"{Contract} {Date:d}";

        private IList<ts_DataBonusRosterData> m_bonusList;

        public int DutyRosterId => DutyRoster.DutyRosterId;
        public ts_DataRosterType DutyRosterTypes { get => DutyRoster.DutyRosterType; set => DutyRoster.DutyRosterTypeId = value?.DutyRosterTypeId ?? 0; }
        public ts_DataContractDepartment ContractDepartment => DutyRoster.ContractDepartment;
        public string Note { get => DutyRoster.Note; set => DutyRoster.Note = value; }
        public bool IsNew => DutyRoster.IsNew;
        public bool IsDirty => DutyRoster.IsDirty;
        public bool Save() => DutyRoster.Save();
        public bool Save(out string message) => DutyRoster.Save(out message);
        public void RejectChanges() => DutyRoster.RejectChanges();

        /// <summary>The minutes of the shifts.</summary>
        public int WorkingMinutes => WorkShifts.Sum(n => n.WorkingMinutes);
        public int OtherWorkingMinutes { get => DutyRoster.OtherWorkingMinutes; set => DutyRoster.OtherWorkingMinutes = value; }
        public int PaidOffWorkingMinutes { get => DutyRoster.PaidOffWorkingMinutes; set => DutyRoster.PaidOffWorkingMinutes = value; }
        /// <summary>The minutes of the shifts and those booked beside them.</summary>
        public int TotalWorkingMinutes => WorkingMinutes + OtherWorkingMinutes;
        public int WorkingMinutesWithPaidOffWorkingMinutes => WorkingMinutes + PaidOffWorkingMinutes;
        public int TotalWorkingMinutesWithPaidOffWorkingMinutes => TotalWorkingMinutes + PaidOffWorkingMinutes;
        public int RegularWorkingTimeMinutes { get => DutyRoster.RegularWorkingTimeMinutes; set => DutyRoster.RegularWorkingTimeMinutes = value; }
        public bool RegularWorkingTimeIsManual { get => DutyRoster.RegularWorkingTimeIsManual; set => DutyRoster.RegularWorkingTimeIsManual = value; }
        public double HolidayCount { get => DutyRoster.HolidayCount; set => DutyRoster.HolidayCount = value; }
        public bool CalculateTimes { get => DutyRoster.CalculateTimes; set => DutyRoster.CalculateTimes = value; }
        public bool CalculateHolidayCount { get => DutyRoster.CalculateHolidayCount; set => DutyRoster.CalculateHolidayCount = value; }
        public bool HasNoBreak { get => DutyRoster.HasNoBreak; set => DutyRoster.HasNoBreak = value; }
        public int DayOffCredit { get => DutyRoster.DayOffCredit; set => DutyRoster.DayOffCredit = value; }
        public bool IsDayOffCreditManual { get => DutyRoster.IsDayOffCreditManual; set => DutyRoster.IsDayOffCreditManual = value; }
        public double DayOffCount { get => DutyRoster.DayOffCount; set => DutyRoster.DayOffCount = value; }
        public bool IsDayOffCountManual { get => DutyRoster.IsDayOffCountManual; set => DutyRoster.IsDayOffCountManual = value; }
        public bool IsVerified { get => DutyRoster.IsVerified; set => DutyRoster.IsVerified = value; }

        /// <summary>No used shift, no note and no minutes beside the shifts.</summary>
        public bool IsEmpty => !GetWorkShifts().Any() && string.IsNullOrEmpty(Note) && OtherWorkingMinutes == 0 && PaidOffWorkingMinutes == 0;
        /// <summary>Whether a shift of the day has times.</summary>
        public bool HasArbeitszeit() => GetPeriods().Any();
        /// <summary>Whether a shift of the day has a shift type.</summary>
        public bool HasArbeitszeitTypen() => WorkShifts.Any(n => n.ShiftType != null);
        /// <summary>The times of the shifts that have some, in slot order.</summary>
        public IEnumerable<Zeitraum> GetPeriods() => GetWorkShifts().Where(n => n.Period.HasValue).Select(n => n.Period.Value);
        public int GetNumberOfShifts() => GetWorkShifts().Count();

        /// <summary>The bonuses of the contract on the day; read when first asked for unless the roster preloaded them.</summary>
        public IList<ts_DataBonusRosterData> BonusList
        {
            get => m_bonusList ??= IsNew && DutyRoster.ContractId == 0 ? new List<ts_DataBonusRosterData>()
                : new ts_DataBonusRosterData_C(DutyRoster.Connection ?? ts_evt.aktConnection, new Zeitraum(Date.Date, Date.Date), new[] { Contract }).ToList<ts_DataBonusRosterData>();
            set => m_bonusList = value;
        }

        IEnumerable<IWorkShift> IDataDienstplanEintrag.WorkShifts => WorkShifts;
        IShift IDataDienstplanEintrag.GetWorkShift(ts_Schicht shift) => GetWorkShift(shift);

        /// <summary>One block per shift with times, in slot order, with the shift's working minutes.</summary>
        public List<ts_DataDutyRoster.WorkTimeBlock> GetWorkBlocks()
            => GetWorkShifts().Where(n => n.Period.HasValue).Select(n => new ts_DataDutyRoster.WorkTimeBlock(n.Period.Value, n.WorkingMinutes)).ToList();

        /// <summary>From the first start to the last end of the shifts with times; null when none has times.</summary>
        public Zeitraum? GetOverallPeriod()
        {
            var periods = GetPeriods().ToList();
            return periods.Count == 0 ? null : new Zeitraum(periods.Min(n => n.Start), periods.Max(n => n.End));
        }

        /// <summary>The public holiday on the day; null on other days.</summary>
        public ts_DataHoliday Feiertag => ts_evt.DataCache.GetMasterDataList<ts_DataHoliday_C, ts_DataHoliday>().FirstOrDefault(n => n.Date.Date == Date.Date);

        private IList<Dispo.ts_DataCast> m_cast;
        /// <summary>The person's casts on the day, as the roster loaded them with the day (none until it does).</summary>
        public IList<Dispo.ts_DataCast> Cast { get => m_cast ??= new List<Dispo.ts_DataCast>(); set => m_cast = value; }

        /// <summary>The person's services in activities on the day (artistic rosters); null when the roster loaded none.</summary>
        public IList<CastShift> CastShift { get; set; }
        /// <summary>The services with casts that are not all cancelled.</summary>
        public IList<CastShift> GetCastShifts() => CastShift?.Where(n => !n.IsPossibleCast && !n.IsCanceled).ToList() ?? new List<CastShift>();
        /// <summary>The dates the person could be cast on.</summary>
        public IList<CastShift> GetPossibleCastShifts() => CastShift?.Where(n => n.IsPossibleCast).ToList() ?? new List<CastShift>();
        /// <summary>The services whose casts are all cancelled.</summary>
        public IList<CastShift> GetCanceledCastShifts() => CastShift?.Where(n => n.IsCanceled).ToList() ?? new List<CastShift>();
    }
}
