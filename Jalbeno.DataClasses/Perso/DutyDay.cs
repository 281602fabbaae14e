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

        /// <summary>A new (unsaved) day of the contract's work plan holding only bonuses.</summary>
        public DutyDay(Date date, ts_DataContract contract, IList<ts_DataBonusRosterData> bonuses)
            : this(date, ts_DataRosterType_C.GetArbeitsplan(), contract)
        {
            BonusList = bonuses;
        }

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

        public bool HasWorkBreakSettings => DutyRoster.HasWorkBreakSettings;
        public DutyRosterWorkBreakSettings WorkBreakSettings { get => DutyRoster.WorkBreakSettings; set => DutyRoster.WorkBreakSettings = value; }
        public bool HasPauseCorridorSettings { get => DutyRoster.HasPauseCorridorSettings; set => DutyRoster.HasPauseCorridorSettings = value; }

        /// <summary>The break corridors set on the day; none when it has no corridor settings.</summary>
        public IList<PauseCorridorModel> GetBreakCorridorModels()
            => !HasPauseCorridorSettings ? new List<PauseCorridorModel>()
                : Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString<PauseCorridorSettings>(DutyRoster.GetValue("BreakCorridorSettings") as string)?.Corridors ?? new List<PauseCorridorModel>();

        /// <summary>
        /// The corridors of the department's list for the day's working time: the first list (the highest minimum
        /// first) whose minimum the working minutes reach; null when none applies.
        /// </summary>
        public IList<PauseCorridorModel> GetFirstMatchingPauseCorridorListFromDepartment()
            => ContractDepartment?.WorkArea?.Department?.DepartmentWorkingTimeSettings.PauseCorridorLists
                .OrderByDescending(n => n.MinWorkingMinutes).FirstOrDefault(n => TotalWorkingMinutes >= n.MinWorkingMinutes)?.Corridors;

        /// <summary>The row of the day exists with the day (see the constructors), so there is nothing to create.</summary>
        public void CreateDutyRosterEntry() { }

        public bool Save(Security.ts_DataUser userContext) => Save();
        public bool ShiftTimesChanged => DutyRoster.ShiftTimesChanged;
        public bool CompareOriginalValueWith(ts_DataDutyRoster other) => DutyRoster.CompareOriginalValueWith(other);
        public void ApplyDataFrom(ts_DataDutyRoster source) { DutyRoster.ApplyDataFrom(source); m_shifts.Clear(); }

        /// <summary>Whether the day lies in a month closed for the department (month-end closing).</summary>
        public bool IsLocked => ContractDepartment?.WorkArea?.Department is { } department && department.MonthClosedUntil >= Date.Date;
        /// <summary>Whether the day is a free day: a used shift books to the free-day account.</summary>
        public bool IsFree => this.ContainsFormula(ts_DataTimeAccount.eFormula.FreieTage);
        /// <summary>The work percent of the contract on the day: that of its part-time period, else that of its contract type.</summary>
        public double WorkPercent => Contract?.GetPartTimePeriod(Date)?.WorkPercent ?? Contract?.ContractType?.WorkPercent ?? 100;
        /// <summary>The planning state of the first used shift; Plan when the day has none.</summary>
        public ts_DataDutyRoster.PlanningStatus Status => WorkShifts.FirstOrDefault(n => !n.IsEmpty)?.PlanningStatus ?? ts_DataDutyRoster.PlanningStatus.Plan;
        public DateTime? GetFirstVon() => GetOverallPeriod()?.Start;
        public DateTime? GetLatestBis() => GetOverallPeriod()?.End;
        /// <summary>The number of shifts with times.</summary>
        public int CountWorkShifts => GetPeriods().Count();
        /// <summary>The worked minutes of the shifts that count as working time (not absences).</summary>
        public int GetPresentWorkingMinutes() => GetWorkShifts().Where(n => n.TimeAccount == null || !n.TimeAccount.IsAbsenceAccount).Sum(n => n.WorkingMinutes);

        /// <summary>The kind of shift of the day for holiday compensation: free, absence or working time; null without a used shift.</summary>
        public ts_DataHolidayCompensationRule.ts_ShiftType? GetShiftType()
            => !GetWorkShifts().Any() ? null
                : IsFree ? ts_DataHolidayCompensationRule.ts_ShiftType.Frei
                : GetWorkShifts().Any(n => n.TimeAccount != null && n.TimeAccount.IsAbsenceAccount) ? ts_DataHolidayCompensationRule.ts_ShiftType.Abwesenheit
                : ts_DataHolidayCompensationRule.ts_ShiftType.Arbeitszeit;

        /// <summary>
        /// The share of the day's used shifts that book to an account of the formula (1 when all do, 0.5 for one of
        /// two); 0 when none does.
        /// </summary>
        public double AccountValue(ts_DataTimeAccount.eFormula formula)
        {
            var shifts = GetWorkShifts().ToList();
            return shifts.Count == 0 ? 0 : (double)shifts.Count(n => n.TimeAccount != null && n.TimeAccount.Formula == formula) / shifts.Count;
        }

        private IList<ts_DataCostUnitWorkingTime> m_costUnitWorkingTime;
        /// <summary>The working time of the day booked to cost units; read when first asked for unless the roster preloaded it.</summary>
        public IList<ts_DataCostUnitWorkingTime> CostUnitWorkingTime
        {
            get
            {
                if (m_costUnitWorkingTime == null && DutyRoster.CostUnitWorkingTimes == null && !IsNew)
                    ts_DataDutyRoster_C.LoadCostUnitWorkingTime(new[] { DutyRoster });
                return m_costUnitWorkingTime ??= DutyRoster.CostUnitWorkingTimes ?? new List<ts_DataCostUnitWorkingTime>();
            }
            set => m_costUnitWorkingTime = value;
        }

        /// <summary>The person's dates on the day the person could be cast on (artistic rosters); null when none were loaded.</summary>
        public IList<CastShift> PossibleShifts { get; set; }

        /// <summary>The day of the contract in the debit plan (Sollplan); null when there is no debit plan or no such day.</summary>
        public DutyDay GetRegularPlanDutyRosterEntry()
        {
            var debitPlan = ts_DataRosterType_C.GetSollplan();
            if (debitPlan == null || debitPlan.DutyRosterTypeId == DutyRosterTypeId || Contract == null)
                return null;
            var row = new ts_DataDutyRoster_C(DutyRoster.Connection ?? ts_evt.aktConnection,
                new DienstplanFilter(new Zeitraum(Date.Date, Date.Date)) { Contract = Contract, DutyRosterType = debitPlan }).FirstOrDefault();
            return row == null ? null : new DutyDay(row);
        }

        /// <summary>
        /// The regular working minutes of the day given the contract's minutes: none when a used shift books to an
        /// account without regular working time; the debit row's manual value when it has one.
        /// </summary>
        public int GetRegularWorkingTime(int regularWorkingTime, ts_DataDutyRoster debit = null)
        {
            if (GetWorkShifts().Any(n => n.TimeAccount != null && n.TimeAccount.NoRegularWorkingTime))
                return 0;
            return debit != null && debit.RegularWorkingTimeIsManual ? debit.RegularWorkingTimeMinutes : regularWorkingTime;
        }

        /// <summary>
        /// Works out the hours of the day. With CalculateTimes, each shift with times gets its length less the unpaid
        /// breaks entered in it; without entered breaks (and unless the day has no break) the statutory breaks of the
        /// working time are taken off the longest shift. Unless entered by hand, the regular working time is set from
        /// the contract (<see cref="GetRegularWorkingTime"/>). With creditable working time (Yes, forceAug) a day of
        /// absence without times is credited its regular time.
        /// </summary>
        public void BerechneStunden(IList<DutyRosterPolicies.IDutyRosterEntryWarning> warnings, ts_DataDutyRoster debit,
            ts_DataDutyRoster.UseCreditableWorkingTime useCreditableWorkingTime = ts_DataDutyRoster.UseCreditableWorkingTime.No)
        {
            if (CalculateTimes)
            {
                var blocks = GetWorkBlocks();
                var shifts = GetWorkShifts().OfType<DutyDayShift>().Where(n => n.Period.HasValue).ToList();
                for (var i = 0; i < shifts.Count && i < blocks.Count; i++)
                {
                    var period = shifts[i].Period.Value;
                    shifts[i].WorkingMinutes = (int)(period.End - period.Start).TotalMinutes
                        - (int)blocks[i].Breaks.Where(b => !b.IsPaidBreak).Sum(b => (b.Period.End - b.Period.Start).TotalMinutes);
                }
                if (!HasNoBreak && !HasWorkBreakSettings && shifts.Count > 0 && Contract != null)
                {
                    var workingTime = shifts.Sum(n => n.WorkingMinutes);
                    var breakMinutes = Contract.BrakeRulesByDate(Date2).Break.Where(b => workingTime > b.AfterWorkingMinutes).Sum(b => b.DurationMinutes);
                    var longest = shifts.OrderByDescending(n => n.WorkingMinutes).First();
                    longest.WorkingMinutes = Math.Max(0, longest.WorkingMinutes - breakMinutes);
                }
            }

            var regularWorkingTime = Contract == null ? 0 : Contract.WorkingMinutesByDate(Date, false);
            if (!RegularWorkingTimeIsManual)
                RegularWorkingTimeMinutes = GetRegularWorkingTime(regularWorkingTime, debit);

            if (useCreditableWorkingTime is ts_DataDutyRoster.UseCreditableWorkingTime.Yes or ts_DataDutyRoster.UseCreditableWorkingTime.forceAug)
            {
                var absence = WorkShifts.FirstOrDefault(n => !n.IsEmpty && !n.Period.HasValue && n.TimeAccount != null && n.TimeAccount.IsAbsenceAccount);
                if (absence != null)
                    absence.WorkingMinutes = regularWorkingTime;
            }
        }

        public void BerechneStunden(ts_DataDutyRoster debit) => BerechneStunden(null, debit);

        /// <summary>As <see cref="GetRegularWorkingTime"/>: the regular minutes as the time accounts of the shifts let them count.</summary>
        public int GetRegularWorkingTimeByTimeAccount(int regularWorkingTime, ts_DataDutyRoster debit) => GetRegularWorkingTime(regularWorkingTime, debit);

        /// <summary>No used shift, no note and no minutes beside the shifts.</summary>
        public bool IsEmpty => !GetWorkShifts().Any() && string.IsNullOrEmpty(Note) && OtherWorkingMinutes == 0 && PaidOffWorkingMinutes == 0;
        /// <summary>Whether a shift of the day has times.</summary>
        public bool HasArbeitszeit() => GetPeriods().Any();
        /// <summary>Whether a shift of the day has a shift type.</summary>
        public bool HasArbeitszeitTypen() => WorkShifts.Any(n => n.ShiftType != null);
        /// <summary>The times of the shifts that have some, in slot order.</summary>
        public IList<Zeitraum> GetPeriods() => GetWorkShifts().Where(n => n.Period.HasValue).Select(n => n.Period.Value).ToList();
        public int GetNumberOfShifts() => GetWorkShifts().Count();
        /// <summary>The day as text: with "StartEnd" the times of its shifts (start-end), joined by the separator; else as ToString().</summary>
        public string ToString(string format, string separator)
            => format == "StartEnd" ? string.Join(separator, GetPeriods().Select(p => $"{p.Start:HH:mm}-{p.End:HH:mm}")) : ToString();
        /// <summary>The notes of the day's shifts in slot order, joined by the separator (empty notes left out).</summary>
        public string GetShiftNotesSummary(string separator) => string.Join(separator, WorkShifts.Select(n => n.Note).Where(n => !string.IsNullOrEmpty(n)));
        /// <summary>Whether the day's shifts have one shift type only.</summary>
        public bool HasSingleAzTyp() => WorkShifts.Where(n => n.ShiftType != null).Select(n => n.ShiftType).Distinct().Count() == 1;

        /// <summary>The bonuses of the contract on the day; read when first asked for unless the roster preloaded them.</summary>
        public IList<ts_DataBonusRosterData> BonusList
        {
            get => m_bonusList ??= IsNew && DutyRoster.ContractId == 0 ? new List<ts_DataBonusRosterData>()
                : new ts_DataBonusRosterData_C(DutyRoster.Connection ?? ts_evt.aktConnection, new Zeitraum(Date.Date, Date.Date), new[] { Contract }).ToList<ts_DataBonusRosterData>();
            set => m_bonusList = value;
        }

        IEnumerable<IWorkShift> IDataDienstplanEintrag.WorkShifts => WorkShifts;
        IShift IDataDienstplanEintrag.GetWorkShift(ts_Schicht shift) => GetWorkShift(shift);

        /// <summary>
        /// One block per shift with times, in slot order, with the shift's working minutes; the breaks entered on the
        /// day go to the block they start in.
        /// </summary>
        public List<ts_DataDutyRoster.WorkTimeBlock> GetWorkBlocks()
        {
            var blocks = GetWorkShifts().Where(n => n.Period.HasValue).Select(n =>
            {
                var block = new ts_DataDutyRoster.WorkTimeBlock(n.Period.Value, n.WorkingMinutes);
                if (n is IWorkShift shift) block.ShiftList.Add(shift);
                return block;
            }).ToList();
            foreach (var workBreak in WorkBreakSettings?.WorkBreaks ?? new List<DutyRosterWorkBreak>())
            {
                var start = Date.Date + workBreak.StartTime;
                var block = blocks.FirstOrDefault(b => b.Start <= start && start < b.End) ?? blocks.FirstOrDefault(b => b.Start <= start.AddDays(1) && start.AddDays(1) < b.End);
                if (block == null) continue;
                if (start < block.Start) start = start.AddDays(1);
                block.Breaks.Add(new ts_DataDutyRoster.BreakData(new Zeitraum(start, start + workBreak.Duration), workBreak.IsPaid));
            }
            return blocks;
        }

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
