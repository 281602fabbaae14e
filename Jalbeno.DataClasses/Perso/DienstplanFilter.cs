using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Selects duty-roster days in a period, of a contract and of a roster type (the work plan when none is set).</summary>
    public class DienstplanFilter : ts_DataFilter
    {
        public DienstplanFilter(Zeitraum period) { Period = period; }

        public Zeitraum Period { get; set; }
        public ts_DataContract Contract { get; set; }
        public ts_DataRosterType DutyRosterType { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            q.Where($"{q.C("Date")} >= {q.P(Period.Start.Date)}");
            q.Where($"{q.C("Date")} <= {q.P(Period.End.Date)}");
            if (Contract != null) q.Equal("ContractId", Contract.ContractId);
            if (DienstplanEintragArten != null) q.In("DutyRosterTypeId", DienstplanEintragArten.Select(n => n.DutyRosterTypeId));
            else q.Equal("DutyRosterTypeId", DutyRosterType?.DutyRosterTypeId ?? ts_DataRosterType_C.ArbeitsplanId);
            ApplyMore(q);
            q.OrderBy = $"{q.C("Date")}, {q.C("ContractId")}";
        }

        /// <summary>Days of these contracts only.</summary>
        public IEnumerable<ts_DataContract> Contracts { get; set; }
        /// <summary>Days of the contracts of these work-area assignments only.</summary>
        public IEnumerable<ts_DataContractDepartment> ContracralviVia { get; set; }
        /// <summary>Days of contracts assigned to a work area of the department in the period.</summary>
        public ts_DataDepartment Department { get; set; }
        public IEnumerable<ts_DataDepartment> Departments { get; set; }
        /// <summary>Days of these roster types instead of <see cref="DutyRosterType"/>.</summary>
        public IList<ts_DataRosterType> DienstplanEintragArten { get; set; }

        /// <summary>What the roster loader reads ahead for the days it reads.</summary>
        [System.Flags]
        public enum PreLoading
        {
            None = 0,
            Bonus = 1 << 0,
            /// <summary>The first watch plan template of the days; the tables hold no such template, so nothing more is read.</summary>
            LoadFirstWachplanTemplate = 1 << 1,
            /// <summary>The temporary and the permanent task assignments of the days; the tables hold none apart from the roster, so nothing more is read.</summary>
            LoadTemporary = 1 << 2,
            LoadPermanent = 1 << 3,
        }

        public PreLoading PreLoad { get; set; }

        /// <summary>Only days with a shift (in the slots of <see cref="FilterWorkShiftsFilter"/>) whose type books to one of the accounts.</summary>
        public IEnumerable<ts_DataTimeAccount> TimeAccounts { get; set; }
        /// <summary>With <see cref="TimeAccounts"/>: only shifts of those accounts that have times count.</summary>
        public bool TimeAccountsOnlyWithWorkingtime { get; set; }
        /// <summary>The shift slots the shift conditions look at.</summary>
        public WorkShiftsFilter FilterWorkShiftsFilter { get; set; }
        /// <summary>Only days with a shift type or times in a slot.</summary>
        public bool NoEmpty { get; set; }
        /// <summary>Only days with at least so many working minutes (shifts and other working time); 0: any.</summary>
        public int MinWorkingMinutes { get; set; }
        /// <summary>Only days on these weekdays (and, with <see cref="WeekdayOrHoliday"/>, public holidays); null or empty: any.</summary>
        public IList<System.DayOfWeek> Weekdays { get; set; }
        public bool WeekdayOrHoliday { get; set; }

        private void ApplyMore(ts_Query q)
        {
            var slots = new[] { 1, 2, 3 }.Where(i => FilterWorkShiftsFilter == WorkShiftsFilter.None || ((int)FilterWorkShiftsFilter & (1 << (i - 1))) != 0).ToList();
            if (TimeAccounts != null)
            {
                var accountIds = TimeAccounts.Where(n => n != null).Select(n => n.TimeAccountId).ToList();
                var typeIds = Global.ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>().Where(n => accountIds.Contains(n.TimeAccountId)).Select(n => q.P(n.ShiftTypeId)).DefaultIfEmpty("NULL").ToList();
                q.Where("(" + string.Join(" OR ", slots.Select(i => $"({q.C("ShiftTypeId" + i)} IN ({string.Join(", ", typeIds)})"
                    + (TimeAccountsOnlyWithWorkingtime ? $" AND {q.C("StartTime" + i)} IS NOT NULL)" : ")"))) + ")");
            }
            if (NoEmpty)
                q.Where("(" + string.Join(" OR ", slots.Select(i => $"{q.C("ShiftTypeId" + i)} <> 0 OR {q.C("StartTime" + i)} IS NOT NULL")) + ")");
            if (MinWorkingMinutes > 0)
                q.Where($"({q.C("WorkingMinutes1")} + {q.C("WorkingMinutes2")} + {q.C("WorkingMinutes3")} + {q.C("MiscWorkingMinutes")}) >= {q.P(MinWorkingMinutes)}");
            if (Weekdays != null && Weekdays.Count > 0)
            {
                var condition = $"EXTRACT(DOW FROM {q.C("Date")}) IN ({string.Join(", ", Weekdays.Select(d => q.P((int)d)))})";
                if (WeekdayOrHoliday)
                {
                    var holidays = Period.Days.Where(d => Global.ts_evt.BasicCache.IsHoliday(d)).Select(d => q.P(d.Date)).DefaultIfEmpty("NULL");
                    condition += $" OR {q.C("Date")} IN ({string.Join(", ", holidays)})";
                }
                q.Where("(" + condition + ")");
            }
            if (Contracts != null) q.In("ContractId", Contracts.Select(n => n.ContractId));
            if (ContracralviVia != null) q.In("ContractId", ContracralviVia.Select(n => n.ContractId).Distinct());
            var departments = Department != null ? new[] { Department }.Concat(Departments ?? Enumerable.Empty<ts_DataDepartment>()) : Departments;
            if (departments == null) return;
            var ids = departments.Select(n => q.P(n.DepartmentId)).DefaultIfEmpty("NULL");
            string cd(string column) => "cd." + q.C(column, "ContractDepartments", "ContractDepartment");
            q.Where($"EXISTS (SELECT 1 FROM {q.T("ContractDepartments", "ContractDepartment")} cd JOIN {q.T("WorkAreas", "WorkArea")} w ON w.{q.C("WorkAreaId", "WorkAreas", "WorkArea")} = {cd("WorkAreaId")}"
                + $" WHERE {cd("ContractId")} = {Connection.TsDBA.Quote(q.Table)}.{q.C("ContractId")} AND w.{q.C("DepartmentId", "WorkAreas", "WorkArea")} IN ({string.Join(", ", ids)})"
                + $" AND ({cd("StartDate")} IS NULL OR {cd("StartDate")} <= {q.P(Period.End.Date)}) AND ({cd("EndDate")} IS NULL OR {cd("EndDate")} >= {q.P(Period.Start.Date)}))");
        }
    }
}
