/*
 * Service for duty-roster shifts: it works out how much an entry counts against a time account,
 * clears a single shift, recalculates working time and plans absences over a date range. Roster
 * edits go through a DienstplanManager taken per department. Its data is loaded first, for the
 * date or for a range widened to whole Monday-to-Sunday weeks; entries are then edited, and the
 * changed days are saved. Absence planning checks write permission before it applies the shift
 * type day by day.
 */
using System;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;
using ts_Module = Jalbeno.DataClasses.ts_Module;

namespace Jalbeno.Perso.Services
{
    public class ShiftService : IShiftService
    {
        private readonly ISettingsService m_settingsService;

        public ShiftService(ISettingsService settingsService)
        {
            m_settingsService = settingsService;
        }

        /// <summary>
        /// Two modes. If the contract counts absence by request, only the entry's artistic absent
        /// shifts for this account are counted, and the minutes stay 0. Otherwise, non-empty shifts
        /// are grouped by the account of their shift type, and the minutes of the group for this
        /// account are summed. The day counts as whole only with exactly one matching request
        /// shift, or when this account's group is the only group. No match returns 0.
        /// </summary>
        public double GetCalculatableDaysOrMinutes(IDataDienstplanEintrag entry, ts_DataTimeAccount timeAccount, bool addDaysByWorkPercent, bool? inDays = null)
        {
            var countBrokenEntries = false;
            var wsMinutes = 0;

            if (entry.Contract.CountAbsenceByRequest)
            {
                if (entry.ArtisticAbsentWorkShift == null) return 0d;
                var count = entry.ArtisticAbsentWorkShift.Where(n => (ts_DataClass)n.TimeAccount == timeAccount).Distinct().Count();

                if (count == 0) return 0d;
                countBrokenEntries = count == 1;
            }
            else
            {
                var workShiftGroups = entry.WorkShifts.Where(n => n != null && !n.IsEmpty).GroupBy(n => n.ShiftType.TimeAccount);
                var matchingWorkShiftGroup = workShiftGroups.FirstOrDefault(n => (ts_DataClass)n.Key == timeAccount);

                if (matchingWorkShiftGroup == null) return 0d;
                countBrokenEntries = workShiftGroups.Count() == 1;

                wsMinutes = matchingWorkShiftGroup.Sum(b => b.WorkingMinutes);
            }

            // Unless the caller decides, any account whose unit is not minutes is reported in
            // days.
            inDays ??= timeAccount.Unit != ts_DataTimeAccount.zkEinheit.Minuten;

            // The work percent is used only when counting in days and the caller asks for it. For
            // example, 80 percent on a whole day later gives 0.8 days.
            double? daysByWorkPercent = inDays.Value && addDaysByWorkPercent ? entry.Contract.WorkingPercentByDate(entry.Date) : null;

            return GetCalculatableTimeForShiftByAccount(timeAccount, wsMinutes, entry.Contract, countBrokenEntries, inDays.Value, daysByWorkPercent);
        }

        /// <summary>
        /// Turns the gathered facts into a number. In day mode a whole day gives 1 and a partial
        /// day gives 0.5, both scaled by the work percent over 100; a half day at 50 percent gives
        /// 0.25. In minute mode the minutes are returned unchanged.
        /// </summary>
        private double GetCalculatableTimeForShiftByAccount(ts_DataTimeAccount timeAccount, int workingMinutes, ts_DataContract contract, bool isShiftAllDay, bool inDays, double? daysByWorkPercent)
        {
            // Wird die Zeit auch an Abwesenheitskonto geschrieben, wenn es keine Arbeitszeit ist
            var countEmptyShift = timeAccount.GetTimeAccountTarifSettings<TimeAccountSettings.IEveryDayCountingTimeAccountSettings>(contract)?.CountEveryDay ?? false;
            // An entry without working minutes still counts when the tariff setting counts every
            // day, the account has no regular working time, or the contract counts absence by
            // request.
            countEmptyShift |= timeAccount.NoRegularWorkingTime || contract.CountAbsenceByRequest;
            if (workingMinutes > 0 || countEmptyShift) // wsMinutes kann 0 sein (wenn es nur eine ganztaegige Arbeitszeit gibt
            {
                if (inDays)
                {
                    if (daysByWorkPercent != null)
                    {
                        return (isShiftAllDay ? 1 : 0.5) * daysByWorkPercent.Value / 100;
                    }

                    if (isShiftAllDay) return 1;

                    return 0.5; // Erst eine halbe Zeiteinheit zaehlen. Die andere Haelfte wird am naechsten Tag gesetzt.   
                }

                return workingMinutes;
            }

            return 0d;
        }

        /// <summary>
        /// Without a manager, one is fetched for the entry's department and loaded for just the
        /// entry's date. The shift is then cleared on the entry itself, and the whole day is saved
        /// through the manager.
        /// </summary>
        public void DeleteShift(IDutyRoster entry, ts_Schicht shift, [CanBeNull] IDutyRosterManager dutyRosterManager = null)
        {
            if (dutyRosterManager == null)
            {
                dutyRosterManager = DienstplanManager.GetManager(entry.ContractDepartment.WorkArea.Department);
                dutyRosterManager.LoadData(new Zeitraum(entry.Date, entry.Date), ts_DataRosterType_C.GetArbeitsplan(), entry.Date, null, null, null, null);
            }

            entry.GetWorkShift(shift).ClearShift(true, true);
            dutyRosterManager.Save(new DutyDay(entry));
        }
        
        /// <summary>
        /// Contracts with no department in the period are left alone. Loading goes back to a Monday
        /// and forward to a Sunday around the period, but only entries whose dates lie inside the
        /// period and on which the user has write permission are recalculated. The preload flags
        /// are set before LoadData.
        /// </summary>
        public void ReCalcWorkingTime(ts_DataContract contract, Zeitraum period)
        {
            var deptInfo = contract.GetContractDepartment(period);
            if ((ts_DataClass)deptInfo == null)
            {
                return;
            }
            var dm = DienstplanManager.GetManager(deptInfo.WorkArea.Department);
            dm.AddEmptyDutyDays = false;
            dm.PreLoadTasks = true;
            dm.PreLoadBonus = true;
            dm.LoadData(new Zeitraum(period.Start.GetLastWeekday(DayOfWeek.Monday), period.End.GetNextWeekday(DayOfWeek.Sunday))
                , ts_DataRosterType_C.GetArbeitsplan(), period.Start, null, new[] { deptInfo }, null, null);

            dm.RecalculateWorkingTime(dm.GetEintraege().Where(e => period.ContainsDate(e.Date, false) && dm.GetPermission(e.Date, e.Contract) == GroupRight.Write).ToList());
        }

        /// <summary>
        /// Sick notifications and special duty hindrances each map to their own report type. Every
        /// other formula maps to the general absence report.
        /// </summary>
        public tsReportType GetReportTypeByFormula(ts_DataTimeAccount.eFormula formula)
        {
            switch (formula)
            {
                case ts_DataTimeAccount.eFormula.KrankMeldung:
                    return tsReportType.ntDienstplanKrankeldung;
                case ts_DataTimeAccount.eFormula.BesondereDienstverhinderung:
                    return tsReportType.ntDienstplanAbwesenheit;
                default:
                    return tsReportType.ntDienstplanAbsence;
            }
        }

        /// <summary>
        /// True only when the global setting asks for the dialog, the shift type books to an
        /// absence account, and at least one Personal-module template exists for that account's
        /// report type. A missing settings object counts as false.
        /// </summary>
        public bool UseAbsendDialog(ts_DataAZTypen shiftType)
        {
            return (m_settingsService.GetGlobalSetting<PersoApplicationSettings>()?.ShowAddAbsentDialogOnAbsentPlanning ?? false)
                   && shiftType.TimeAccount.IsAbsenceAccount
                   && ts_evt.BasicCache.GetTemplates(GetReportTypeByFormula(shiftType.TimeAccount.Formula), ts_Module.modPersonal).Count > 0;
        }

        /// <summary>
        /// Returns an empty list, saving nothing, when the contract has no department in the
        /// period, belongs to a module other than Personal, or lacks write permission on the first
        /// or last day. Each day goes through ApplyShift. Days it skips are left out, and only the
        /// collected days are saved and returned.
        /// </summary>
        public System.Collections.Generic.IList<DutyDay> AddDutyRosterAbsence(DatePeriod absencePeriod, ts_DataContract contract,
            ts_DataAZTypen shiftType, bool overwritePresenceShifts, bool overrideAbsenceShifts, eStatusStatus status, string appText)
        {
            var contractDepartment = contract.GetContractDepartment(absencePeriod);
            if ((ts_DataClass)contractDepartment == null || contract.OwnerGroup.Modul != ts_Module.modPersonal)
            {
                return new System.Collections.Generic.List<DutyDay>(0);
            }
            var dm = DienstplanManager.GetManager(contractDepartment.WorkArea.Department);

            // The load range is widened to whole weeks, from a Monday before the absence start to
            // a Sunday after its end.
            var zeitraum = new Zeitraum(absencePeriod.Start
                .GetLastWeekday(DayOfWeek.Monday)
                .ToDateTime(), absencePeriod.End.GetNextWeekday(DayOfWeek.Sunday).ToDateTime());

            dm.LoadData(zeitraum, ts_DataRosterType_C.GetArbeitsplan(), absencePeriod.End.ToDateTime(), null, null, null, null);
            if (dm.GetPermission(absencePeriod.Start, contract) < GroupRight.Write ||
                dm.GetPermission(absencePeriod.End, contract) < GroupRight.Write)
            {
                return new System.Collections.Generic.List<DutyDay>(0);
            }

            // The capacity is the number of days in the period, since at most one entry is added
            // per day.
            var dutyDays = new System.Collections.Generic.List<DutyDay>(absencePeriod.TotalDays);
            var dutyRosterPlanningStatus = ts_DataAZTypen.ConvertStatus(status);
            foreach (var date in absencePeriod.Days)
            {
                DutyDay entry = ApplyShift(contract, shiftType, dm, date.ToDateTime(), overwritePresenceShifts,
                    overrideAbsenceShifts, dutyRosterPlanningStatus, appText);

                if (entry != null)
                {
                    dutyDays.Add(entry);
                }
            }

            dm.Save(dutyDays, false);
            return dutyDays;
        }

        /// <summary>
        /// Returns null and leaves the day unchanged when no entry exists, or when the entry has
        /// presence or absence shifts that the flags do not allow to be overwritten.
        /// </summary>
        [CanBeNull]
        private static DutyDay ApplyShift(ts_DataContract contract, ts_DataAZTypen shiftType, DienstplanManager dm, DateTime day, bool overwritePresenceShifts, bool overwriteAbsenceShifts, ts_DataDutyRoster.PlanningStatus status, string applicationText)
        {
            DutyDay entry = dm.GetDienstplanEintrag(contract, day, true);
            if (entry == null)
            {
                return null;
            }
            // Arbeitszeit-Konflikt?
            if (!overwritePresenceShifts && entry.HasArbeitszeit())
            {
                return null;
            }
            if (!overwriteAbsenceShifts)
            {
                if (entry.WorkShifts.Any(n =>n.IsAbsenceType)) // Abwesenheits-Konflikt?
                {
                    return null;
                }
            }

            // Sick shift types, and sick-keep-working-time types on a non-empty day whose roster
            // is already in sick-closed status, put the new type and status on every existing
            // non-empty shift without clearing it. Any other type clears all shifts and places the
            // type on shift TagA.
            if (shiftType.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Krank ||
                (shiftType.IsSickKeepWorkingTimePeriod(contract) && entry.DutyRoster != null && entry.DutyRoster.IsInSickClosedStatus()
                    && !entry.IsEmpty)) //Krankmeldung kann auch ueber bestehende Abwesenheiten gelegt werden
            {
                foreach (IWorkShift w in entry.WorkShifts.Where(n => n != null && !n.IsEmpty))
                {
                    w.ShiftType = shiftType;
                    w.PlanningStatus = status;
                }
            }
            else
            {
                entry.WorkShifts.ForEach(n => n.ClearShift(true, true));
                IWorkShift workShift = entry.GetWorkShift(ts_Schicht.TagA);
                workShift.ShiftType = shiftType;
                workShift.PlanningStatus = status;
            }

            // The application text replaces any existing note on the day.
            entry.Note = applicationText;
            return entry;
        }
    }
}
