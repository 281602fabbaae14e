/*
 * Describes one roster day of a person, so rules, sums and displays can read it without the
 * concrete class. It covers the date, contract and department, the shifts, periods and work
 * blocks, the working-minute totals, and the casts, holiday and status. Roster rules receive three
 * of these in ValidateEntry: the entry itself and the days before and after.
 */
using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One day of a person's duty roster under a contract (Dienstplaneintrag).</summary>
    public interface IDataDienstplanEintrag
    {
        int DutyRosterId { get; }

        DateTime Date { get; }

        Jalbeno.Framework.Tools.Date Date2 { get; }

        ts_DataContract Contract { get; }

        /// <summary>
        /// Gives a single roster type despite the plural name.
        /// </summary>
        ts_DataRosterType DutyRosterTypes { get; }
        ts_DataContractDepartment ContractDepartment { get; }
        string Note { get; }
        System.Collections.Generic.IEnumerable<IWorkShift> WorkShifts { get; }
        IShift GetWorkShift(ts_Schicht shift);
        /// <summary>The used shifts in slot order.</summary>
        System.Collections.Generic.IEnumerable<IShift> GetWorkShifts();
        System.Collections.Generic.IList<Jalbeno.Framework.Tools.Zeitraum> GetPeriods();
        bool HasArbeitszeit();
        int GetNumberOfShifts();
        int WorkingMinutes { get; }
        int OtherWorkingMinutes { get; }
        int PaidOffWorkingMinutes { get; }
        int TotalWorkingMinutes { get; }
        int TotalWorkingMinutesWithPaidOffWorkingMinutes { get; }
        int RegularWorkingTimeMinutes { get; }
        bool RegularWorkingTimeIsManual { get; }
        double HolidayCount { get; }
        double DayOffCount { get; }
        int DayOffCredit { get; }
        bool CalculateTimes { get; }
        bool HasNoBreak { get; }
        System.Collections.Generic.IList<ts_DataBonusRosterData> BonusList { get; }
        /// <summary>
        /// The list holds ts_DataDutyRoster.WorkTimeBlock items. DutyRosterWorkBreak's constructor
        /// reads a block's break data to turn it into an entered break.
        /// </summary>
        System.Collections.Generic.List<ts_DataDutyRoster.WorkTimeBlock> GetWorkBlocks();
        Jalbeno.Framework.Tools.Zeitraum? GetOverallPeriod();
        ts_DataHoliday Feiertag { get; }
        System.Collections.Generic.IList<Dispo.ts_DataCast> Cast { get; }
        /// <summary>The services in activities on the day; null when none were loaded.</summary>
        System.Collections.Generic.IList<CastShift> CastShift { get; }
        System.Collections.Generic.IList<CastShift> GetCastShifts();
        /// <summary>The absences on the day (artistic rosters); null when none were loaded.</summary>
        System.Collections.Generic.IList<AbsentWorkShift> ArtisticAbsentWorkShift { get; }
        bool IsFree { get; }
        double WorkPercent { get; }
        ts_DataDutyRoster.PlanningStatus Status { get; }
        DateTime? GetFirstVon();
        DateTime? GetLatestBis();
        int CountWorkShifts { get; }
        int GetPresentWorkingMinutes();
        System.Collections.Generic.IList<ts_DataCostUnitWorkingTime> CostUnitWorkingTime { get; }
        int GetRegularWorkingTime(int regularWorkingTime, ts_DataDutyRoster debit = null);
        bool HasWorkBreakSettings { get; }
        /// <summary>
        /// Break starts and lengths are kept in whole minutes. For example, a break at 12:30
        /// lasting 45 minutes is stored as StartMinutes 750 and DurationMinutes 45, and any seconds
        /// are cut off.
        /// </summary>
        DutyRosterWorkBreakSettings WorkBreakSettings { get; }
    }
}
