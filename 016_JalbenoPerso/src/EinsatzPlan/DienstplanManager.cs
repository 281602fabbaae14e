/*
 * Loads one department's duty roster for a period and handles its editing, recalculation and
 * saving. LoadData widens the requested period into an internal period, builds the contract rows
 * and calls LoadMatrixData, which fills a DutyRoster grid keyed by contract and day with duty
 * days, casts, absences and possible shifts. LoadShiftFormulas then computes formulas over slices
 * of that grid. Readers take rows, columns and entries from the grid, and some accessors throw
 * when LoadData has not run. Save and RecalculateWorkingTime recompute hours, day-off counts and
 * credits and run the validation rules. Entries that raise warnings or delete messages go to the
 * ValidationError event for apply or reject; the others are applied directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.Core.ToolTips;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.Formulas.Models;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DienstplanManager: IDutyRosterManager
    {

        #region Field

        /// <summary>
        /// Rows of the loaded roster, sorted by SortKey, with section start and end flags set by
        /// CreateDutyRosterContractRow. LoadData replaces them on every call.
        /// </summary>
        private DutyRosterContractRow[] m_contractPerso;

        /// <summary>
        /// Maps ContractDepartmentId to its row so that GetDutyRosterRow can copy the section
        /// flags. ToDictionary throws if two rows share an id.
        /// </summary>
        private IDictionary<int, DutyRosterContractRow> m_contractPersoIdDict;

        /// <summary>
        /// Distinct contracts behind the rows. Several rows can share one contract, so the grid and
        /// the formulas work per contract rather than per row.
        /// </summary>
        private IndexedDataClassList<ts_DataContract> m_contracts;

        /// <summary>
        /// Built lazily by Personen from m_contracts. LoadData sets it back to null so the next
        /// read rebuilds it.
        /// </summary>
        private IndexedDataClassList<ts_DataPerson> m_personal;

        /// <summary>
        /// Lazy cache behind ShiftTypes. LoadData and ResetShiftTypesCache clear it.
        /// </summary>
        private IList<ts_DataAZTypen> m_shiftTypes;

        /// <summary>
        /// Grid of duty days over m_internalPeriod, addressed by contract and day. LoadMatrixData
        /// creates a new one only when it is called without a reload list.
        /// </summary>
        private DutyRoster m_dutyRoster;

        /// <summary>
        /// Set by LoadData from its argument, which may be null. A null value makes Bonus fall back
        /// to the department's bonuses.
        /// </summary>
        private IEnumerable<ts_DataBonus> m_bonus

            ;
        /// <summary>
        /// Clamped formula date that LoadData passes to LoadShiftFormulas. It changes only when
        /// shift formulas are supplied, so with null formulas it keeps its earlier value.
        /// </summary>
        private DateTime m_formulaSunday;

        /// <summary>
        /// Shortcut lookup with lower-cased keys, built on first use by GetShiftFromShortcut and
        /// cleared by LoadData.
        /// </summary>
        private Dictionary<string, ts_DataAZTypen> m_shortCuts;

        /// <summary>
        /// Boolean global setting, default "false". AllowEditCostUnitWorkingTime reads it so that
        /// edits are allowed on dates up to the department's month-closed date.
        /// </summary>
        private readonly SettingsInfo m_settingInfo = ts_DataSetting_C.GetDefaultGlobalSetting(ts_DataSetting.eSetting.HideOwnContractPlanForUnemployed, ts_DataSetting.eType.Bool, "false");

        /// <summary>
        /// Formulas last given to LoadShiftFormulas. Once a roster type is loaded, null input is
        /// replaced by an empty list.
        /// </summary>
        private IList<FormulaInstanz> m_formulas;

        /// <summary>
        /// Requested period widened to whole weeks plus two days on each side, and further for
        /// entry formula periods. Column 0 of the grid is its Start.
        /// </summary>
        private Zeitraum m_internalPeriod;

        /// <summary>
        /// Period exactly as requested. Casts, absences and possible shifts are attached only
        /// inside it.
        /// </summary>
        private Zeitraum m_period;

        /// <summary>
        /// True when every work area of the department has Sort == -1, which includes a department
        /// with no work areas. In that case rows get no section flags.
        /// </summary>
        private bool m_isGroupingByWorkareaDisabled;

        /// <summary>
        /// Created anew by each LoadData over the internal period, for the context user and roster
        /// type.
        /// </summary>
        private DutyRosterSecurityManager m_dutyRosterSecurityManager;

        #endregion

        /// <summary>
        /// Set by GetManager only for artistic owner groups. A non-null value turns on absence
        /// loading, per-contract cast filtering, possible shifts, task-cast preloading and warnings
        /// for days without an entry.
        /// </summary>
        [CanBeNull]
        public ArtisticManagerSetting ArtisticManagerSetting { get; set; }

        /// <summary>
        /// Raised with the id returned when a transaction ends, after Save saved a dirty entry or
        /// after RecalculateWorkingTime saved its entries.
        /// </summary>
        public event TransactionAddedEventHandler TransactionAdded;

        private void OnTransactionAdded(int transactionId)
        {
            TransactionAdded?.Invoke(this, new TransactionAddedEventArgs(transactionId));
        }


        /// <summary>
        /// Chooses the validator by the owner group. An artistic department gets
        /// ArtisticDutyRosterValidator and a setting, created for the department when none is
        /// given, and validatorRules are not used. Any other department gets
        /// PersoDutyRosterValidator with the rules, an empty list when null, and the settings
        /// argument is not used, so ArtisticManagerSetting stays null.
        /// </summary>
        [NotNull]
        public static DienstplanManager GetManager([NotNull] ts_DataDepartment department, ArtisticManagerSetting settings = null, IEnumerable<IDutyRosterEntryValidationRule> validatorRules = null)
        {
            if (validatorRules == null)
                validatorRules = new List<IDutyRosterEntryValidationRule>(0);
            var manager = new DienstplanManager(department);
            
            if (department.OwnerGroup.IsArtistic)
            {
                if (settings == null)
                    settings = new ArtisticManagerSetting(department);
                manager.Validator = new ArtisticDutyRosterValidator(manager);
                manager.ArtisticManagerSetting = settings;
            }
            else
            {
                manager.Validator = new PersoDutyRosterValidator(manager, validatorRules);
            }

            return manager;
        }

        /// <summary>
        /// When set and holding activities, LoadMatrixData takes casts from those activities
        /// instead of from the data period. It also supplies the jobs of a day to
        /// DienstAufgabenPlaner in Save and CoPerformApply.
        /// </summary>
        [CanBeNull]
        public SpielplanManager SpielplanManager { get; set; }

        public IList<FormulaInstanz> Formulas
        {
            get { return m_formulas; }
        }


        #region Property

        /// <summary>
        /// In Save, validator warnings produce a check object only when this is true and the entry
        /// differs from its original values. Delete messages produce one regardless.
        /// </summary>
        public bool ShowWarningsDialog { get; set; }

        public Zeitraum Period
        {
            get
            {
                return m_period;
            }
        }

        /// <summary>
        /// When true, LoadPersoContracts loads only contracts whose contract type category is
        /// OwnerGroup.
        /// </summary>
        public bool ShowOnlyEnsemble { get; set; }

  
        private IDutyRosterValidator Validator { get; set; }

        /// <summary>
        /// When true, LoadMatrixData loads cost unit working time for the rosters it reads.
        /// </summary>
        public bool PreLoadTasks { get; set; }

        /// <summary>
        /// When true, LoadPersoContracts preloads persons' birthdays as well as their work areas.
        /// </summary>
        public bool PreLoadBirthday { get; set; }

        /// <summary>
        /// Requests bonus preloading in LoadMatrixData in addition to what the validator rules ask
        /// for.
        /// </summary>
        public bool PreLoadBonus { get; set; }

        /// <summary>
        /// Work area filter for LoadPersoContracts and VisibleWorkAreas. Null means no filter.
        /// </summary>
        public IList<ts_DataWorkArea> WorkAreas { get; set; }

        /// <summary>
        /// Reports whether a filter is set. Assigning false clears it; assigning true rebuilds it
        /// from the user's stored work area ids.
        /// </summary>
        public bool UseWorkAreaFilter
        {
            get
            {
                return WorkAreas != null;
            }
            set
            {
                WorkAreas = null;

                if (!value)
                    return;

                // The stored value is a comma list whose braces are stripped, so "{3,7}" gives ids
                // 3 and 7. Parts that are not integers or name no cached work area are skipped.
                foreach (var s in ts_DataSetting_C.GetUserSetting("DutyRoster", $"Abteilung({Department.DepartmentId}).Arbeitsbereiche", string.Empty).Replace("{", string.Empty).Replace("}", string.Empty).Split(','))
                {
                    int key;
                    if (!int.TryParse(s, out key))
                        continue;
                    var wa = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkArea_C, ts_DataWorkArea>(key);
                    if (wa == null)
                        continue;
                    // The list is created only once an id resolves, so a stored value with no
                    // usable id leaves WorkAreas null and the filter off.
                    if (WorkAreas == null)
                        WorkAreas = new List<ts_DataWorkArea>();
                    WorkAreas.Add(wa);
                }
                // Selecting as many areas as the department has counts as no filter. For example,
                // 4 stored areas in a department with 4 areas sets WorkAreas back to null; only
                // the counts are compared.
                if (WorkAreas != null && WorkAreas.Count == Department.Arbeitsbereiche.Count)
                    WorkAreas = null;
            }
        }

        /// <summary>
        /// Work areas of the loaded rows, in order of first appearance, kept only if they are in
        /// the filter or, without one, in the department. Intersect also removes duplicates. Rows
        /// must be loaded first.
        /// </summary>
        [NotNull]
        public IList<ts_DataWorkArea> VisibleWorkAreas
        {
            get
            {
                var workAreas = WorkAreas ?? Department.Arbeitsbereiche;
                return ContracralviVia.GroupBy(c => c.ContractPerso.WorkArea).Select(g => g.Key).Intersect(workAreas).ToList();
            }
        }

        public ts_DataDepartment Department { get; }

        public IndexedDataClassList<ts_DataContract> Contracts
        {
            get { return m_contracts; }
        }

        public DutyRosterContractRow[] ContracralviVia
        {
            get { return m_contractPerso; }
        }

        [NotNull]
        public IndexedDataClassList<ts_DataPerson> Personen
        {
            get
            {
                if (m_personal == null)
                {
                    m_personal = new IndexedDataClassList<ts_DataPerson>(m_contracts.Select(n => n.Person).Distinct().ToArray());
                }
                return m_personal;
            }
        }

        [NotNull]
        public IList<ts_DataAZTypen> ShiftTypes
        {
            get
            {
                if (m_shiftTypes == null)
                {
                    m_shiftTypes = ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>()
                        .Where(n => n.IsVisibleInDepartment(Department) && !n.IsInactive && n.ShiftTypeId!=0).ToList();
                }
                return m_shiftTypes;
            }
        }

        /// <summary>
        /// Clears only the shift type list. The shortcut lookup built from it is cleared by
        /// LoadData.
        /// </summary>
        public void ResetShiftTypesCache()
        {
            m_shiftTypes = null;
        }


        /// <summary>
        /// Case-insensitive lookup by lower-casing the input. Null, empty or unknown text returns
        /// null. The lookup is built on the first call.
        /// </summary>
        [CanBeNull]
        public ts_DataAZTypen GetShiftFromShortcut([CanBeNull] string shortcut)
        {
            if (string.IsNullOrEmpty(shortcut))
                return null;

            if (m_shortCuts == null)
                m_shortCuts = GetShortcuts();

            ts_DataAZTypen azt;
            m_shortCuts.TryGetValue(shortcut.ToLower(), out azt);
            return azt;
        }

        /// <summary>
        /// Registers both ShortCut and Name of every shift type. TryAdd keeps the first type that
        /// claims a key, so a name that equals an earlier type's shortcut resolves to the earlier
        /// type.
        /// </summary>
        [NotNull]
        private Dictionary<string, ts_DataAZTypen> GetShortcuts()
        {
            var list = new Dictionary<string, ts_DataAZTypen>(20);
            foreach (var azt in ShiftTypes)
            {
                AddShortcut(azt, azt.ShortCut, list);
                AddShortcut(azt, azt.Name, list);
            }

            return list;
        }

        /// <summary>
        /// Applies typed cell text to one shift of a day. Text that parses as times sets the shift
        /// period; otherwise a known shortcut applies that shift type. A missing shift or text that
        /// is neither returns false. In both success cases a roster entry is created when the day
        /// has none.
        /// </summary>
        public bool ApplyString(DutyDay entry, ts_Schicht? shift, string value)
        {
            if (!shift.HasValue)
                return false;

            // Only the first 11 characters go to the time parser. A 12th character is read
            // separately below as a time account.
            Zeitraum? times = ts_DateTime.GetTimes((value.Left(11)));
            // Text that parses as times is never looked up as a shortcut. The shortcut lookup uses
            // the whole text, not the 11-character prefix.
            if (times.HasValue == false && GetShiftFromShortcut(value) != null)
            {
                if (entry.DutyRoster == null)
                {
                    entry.CreateDutyRosterEntry();
                }

                DutyRosterTools.ApplyShift(entry, shift.Value, GetShiftFromShortcut(value));
                return true;
            }

            if (times.HasValue)
            {
                // A roster entry created from typed times has its pause corridor settings turned
                // off. An entry created from a shortcut does not get this.
                if (entry.DutyRoster == null)
                {
                    entry.CreateDutyRosterEntry();
                    entry.DutyRoster.HasPauseCorridorSettings = false;
                }

                var sd = entry.GetWorkShift(shift.Value);

                sd.Period = times.Value;

                string valueAtZ12 = null;
                // The account character is read only when the text is exactly 12 characters long.
                // Text of 13 characters sets the times but no account.
                if (value.Length == 12)
                {
                    valueAtZ12 = value[11].ToString();
                }

                if (string.IsNullOrEmpty(valueAtZ12) == false)
                {
                    sd.ShiftType = ts_evt.BasicCache.GetTimeAccountByChar(valueAtZ12);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Empty strings are skipped so that a shift type without a shortcut or name adds no ""
        /// key.
        /// </summary>
        private static void AddShortcut(ts_DataAZTypen azt, [NotNull] string shortcut, Dictionary<string, ts_DataAZTypen> list)
        {

            if (shortcut == string.Empty)
                return;

            list.TryAdd(shortcut.ToLower(), azt);
        }

        [NotNull]
        public IEnumerable<ts_DataBonus> Bonus
        {
            get
            {
                if (m_bonus == null)
                    m_bonus = Department.Bonuses.Select(n => n.Zulage).ToList();
                return m_bonus;
            }
        }

        [CanBeNull]
        public ts_DataRosterType ShiftDayPlan
        {
            get;
            private set;
        }

        #endregion

        #region Methoden

        [NotNull]
        public string GetDutyRosterEntryToolTipText(ts_DataContract contract, DateTime date)
        {
            var entry = m_dutyRoster.GetEintrag(contract, date);
            return GetDutyRosterEntryToolTipText(entry);
        }

        public GroupRight GetPermission(DateTime date, ts_DataContract contract)
        {
            return m_dutyRosterSecurityManager.GetPermission(date, contract);
        }


        /// <summary>
        /// Both parts must hold. First, the user may write the department roster, or has write
        /// permission on their own contract for that day. Second, the date lies after the
        /// department's month-closed date, or the global setting is true. A date on or before that
        /// closure is editable only through the setting.
        /// </summary>
        public bool AllowEditCostUnitWorkingTime(DateTime date, ts_DataContract contract)
        {
            return (Context.CanWriteDutyRoster(Department.OwnerGroup) 
                    || (contract != null 
                    && m_dutyRosterSecurityManager.GetPermissionByOwnContract(date, contract) == GroupRight.CanWrite)) 
                    && (Department.MonthClosedUntil < date 
                    || (SettingsServiceExtensions.GetGlobalSetting<bool>(Dependency.Resolve<ISettingsService>(), m_settingInfo)));

        }

        [NotNull]
        private static IEnumerable<ts_DataCast> GetCostUnitActivityWithJob([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            List<Zeitraum> periods = null;
            if (includedShifts != null)
            {
                periods = includedShifts.Select(scheduleEntry.GetWorkShift).Where(n => n != null && n.Period.HasValue).Select(n => n.Period.Value).ToList();
            }

            var castWithActivityJobs = scheduleEntry.Cast.Where(wg => wg.ActivityJob != null && (periods == null || periods.Any(n => n.OverlapsWith(wg.Period, PeriodComparisonType.Included))));

            if (workGroupsToPrint.Count > 0)
            {
                return castWithActivityJobs.Where(wg => wg.ActivityJob != null && workGroupsToPrint.Contains(wg.ActivityJob.RoleType));
            }

            return castWithActivityJobs;
        }


        [NotNull]
        private static IEnumerable<ts_DataCast> GetCostUnitActivity([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            List<Zeitraum> periods = null;
            if (includedShifts != null)
            {
                periods = includedShifts.Select(scheduleEntry.GetWorkShift).Where(n => n != null && n.Period.HasValue).Select(n => n.Period.Value).ToList();
            }

            var castWithActivityJobs = scheduleEntry.Cast.Where(wg => periods == null || periods.Any(n => n.OverlapsWith(wg.Period, PeriodComparisonType.Included)));

            if (workGroupsToPrint.Count > 0)
            {
                return castWithActivityJobs.Where(wg => wg.ActivityJob == null || workGroupsToPrint.Contains(wg.ActivityJob.RoleType));
            }

            return castWithActivityJobs;
        }

        [NotNull]
        public static string GetWorkGroupString([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts, bool always)
        {
            var groupNames = GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.ActivityJob.RoleType).Distinct().ToList();

            if (groupNames.Count == 0 || (groupNames.Count == 1 && always == false && groupNames[0] == scheduleEntry.ContractDepartment.PrimaryWorkAreaGroup))
                return string.Empty;
            return groupNames.JoinToString(", ", false, a => a.ShortName);
        }

        [NotNull]
        public static string GetWorkGroupStringTaskName([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.ActivityJob.GetNameOrWorkAreaShortName()).JoinToString(", ", true, n => n);
        }

        [NotNull]
        public static string GetWorkGroupStringTimeAndTaskName([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, ts_TimeFormat format, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.Period.Start.TimeFormat(format) + " " + t.ActivityJob.GetNameOrWorkAreaShortName()).JoinToString(", ", true, n => n);
        }

        [NotNull]
        public static string GetWorkGroupStringTimesAndTaskName([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, ts_TimeFormat format, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.Period.Start.TimeFormat(format) + "-" + t.Period.End.TimeFormat(format) + " " + t.ActivityJob.GetNameOrWorkAreaShortName()).JoinToString("\n", true, n => n);
        }

        [NotNull]
        public static string GetWorkGroupStringTaskStage([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivity(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.Activity.Stage.ShortName).JoinToString(", ", true, n => n);
        }

        [NotNull]
        public static string GetWorkGroupStringTaskTimeStage([NotNull] DutyDay scheduleEntry, [NotNull] HashSet<ts_DataRoleType> workGroupsToPrint, ts_TimeFormat format, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivity(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.Period.Start.TimeFormat(format) + " " + t.Activity.Stage.ShortName).JoinToString(", ", true, n => n);
        }

        /// <summary>
        /// Recalculates without validation. First hours are computed against each day's regular
        /// plan entry, then regular working time is assigned per contract week, then day-off
        /// credits and counts. Finally all entries are saved in one transaction when any of them is
        /// dirty.
        /// </summary>
        public void RecalculateWorkingTime([NotNull] IList<DutyDay> entries)
        {
            // Initialisieren der Arbeitseinträge
            var data = entries.Select(e => new ActualDebitDuty(e, e.GetRegularPlanDutyRosterEntry())).ToList();
            // BerechneStunden receives the regular plan entry's roster, which is null when the day
            // has no regular plan entry.
            data.ForEach(e => e.Actual.BerechneStunden(e.Debit?.DutyRoster));
            // Regular working time is assigned here, before the credits and day-off counts below
            // are set.
            AssignRegularWorkingTime(data);
            
            // Berechnung Ruhetagsgutschriften
            AssignDayOffCredits(entries);
            data.ForEach(e =>
                {
                    // Entries whose contract assigns regular working time dynamically on that date
                    // keep their day-off count here.
                    if (e.Actual.Contract.DynamicAssignRegularWorkingTime(e.Actual.Date2) == false)
                    {
                        AssignDayOffCount(e.Actual, e.Debit);
                    }
                }

            );

            // Once any entry is dirty, Save is called on every entry in the list, not just on the
            // dirty ones.
            if (entries.Any(n => n.IsDirty))
            {
                ts_evt.aktConnection.StartTransaction();
                // A save that throws rolls the transaction back before the exception is passed on.
                try
                {
                    entries.ForEach(n => n.Save());
                }
                catch
                {
                    ts_evt.aktConnection.EndTransaction(false);
                    throw;
                }
                // The id of the committed transaction is passed to TransactionAdded subscribers.
                OnTransactionAdded(ts_evt.aktConnection.EndTransaction());
            }
        }

        public GroupRight GetPermission(DateTime day)
        {
            return m_dutyRosterSecurityManager.GetPermission(day, Department);
        }

        [CanBeNull]
        public Image GetStatusImage(DateTime day)
        {
            return GetImageByPermission(m_dutyRosterSecurityManager.GetPermission(day, Department));
        }

        /// <summary>
        /// Maps no-read to the search icon and read-only to the lock icon. Any other permission
        /// returns null, meaning no marker.
        /// </summary>
        public static Image GetImageByPermission(GroupRight permission)
        {
            if (permission == GroupRight.CanNotRead)
                return ImageResources.NoSearch_8x8;

            if (permission == GroupRight.CanRead)
                return ImageResources.Lock_8x8;
            return null;
        }


        [CanBeNull]
        public Image GetStatusImage(DateTime day, [NotNull] ts_DataContractDepartment contract)
        {
            return GetImageByPermission(m_dutyRosterSecurityManager.GetPermission(day, contract.Contract));
        }

        [NotNull]
        public ts_DataUser Context
        {
            get
            {
                if (m_userContext != null)
                    return m_userContext;
                return ts_evt.Security.User;
            }
        }

        /// <summary>
        /// Last day of the week of the start date given to LoadData, taken before any clamping. It
        /// is the default formula date and is handed to each DienstplanZeile.
        /// </summary>
        public DateTime FormulaSunday
        {
            get;
            set;
        }

        /// <summary>
        /// Per-load user context, passed on to data queries, formula models and entry saves. Null
        /// means the current user.
        /// </summary>
        [CanBeNull]
        private ts_DataUser m_userContext;

        /// <summary>
        /// Converts the Date to DateTime and checks the contract permission on that day.
        /// </summary>
        public GroupRight GetPermission(Date day, [NotNull] ts_DataContract contract)
        {
            return m_dutyRosterSecurityManager.GetPermission(day.ToDateTime(), contract);
        }

        /// <summary>
        /// Checks the interfaces in a fixed order, so a formula implementing several goes to the
        /// first match: entry, then cast, then sum item. Any other formula gets "".
        /// </summary>
        [NotNull]
        private string GroupByInterface(IFormula formula)
        {
            if (formula is IEntryFormula)
                return nameof(IEntryFormula);
            if (formula is ICastFormula)
                return nameof(ICastFormula);
            if (formula is IShiftEntrySumItemFormulaBase)
                return nameof(IShiftEntrySumItemFormulaBase);
            return "";
        }

        /// <summary>
        /// The steps run in order. The period and internal period are set first, then the security
        /// manager, roster type and rows. The internal period is widened for entry formulas, caches
        /// are cleared, then the grid and the formulas are loaded. Each call replaces the previous
        /// load.
        /// </summary>
        public void LoadData(Zeitraum period, ts_DataRosterType art, DateTime startSumWeek, IList<FormulaInstanz> shiftFormulas, IEnumerable<ts_DataContractDepartment> contracts = null, [CanBeNull] IEnumerable<ts_DataBonus> bonuses = null, [CanBeNull] ts_DataUser userContext = null)
        {
            m_userContext = userContext;

            _ = Department.OwnerGroup.Modul;

            FormulaSunday = startSumWeek.GetLastDayInWeek();

            m_period = period;

            // Example: for a requested week, two days are added before its first day-of-week and
            // after its last. Neighbouring days of boundary days then sit in the grid;
            // SetEarliestShift reads up to two days back.
            m_internalPeriod = new Zeitraum(period.Start.GetFirstDayInWeek().AddDays(-2), period.End.GetLastDayInWeek().AddDays(2));

            m_dutyRosterSecurityManager = new DutyRosterSecurityManager(m_internalPeriod, Context, art);
            
            ShiftDayPlan = art;


            // An explicit contract list skips LoadPersoContracts and therefore its work area,
            // ensemble, production and hidden-contract filtering.
            m_contractPerso = contracts == null ? LoadPersoContracts(m_period) : CreateDutyRosterContractRow(contracts);
            m_contractPersoIdDict = m_contractPerso.ToDictionary(n => n.ContractPerso.ContractDepartmentId, n => n);

            m_contracts = new IndexedDataClassList<ts_DataContract>(m_contractPerso.Select(cp => cp.ContractPerso.Contract).Distinct().ToArray());

            m_personal = null;

            if (shiftFormulas != null)
            {
                // A start outside the period is clamped: earlier dates become period.Start and
                // later dates become period.End. Its week's last day then becomes m_formulaSunday.
                if (!period.ContainsDate(startSumWeek))
                {
                    startSumWeek = startSumWeek < period.Start ? period.Start : period.End;
                }
                m_formulaSunday = startSumWeek.GetLastDayInWeek();

                // Widens the internal period to cover each entry formula's period.
                // LoadShiftFormulas reads grid columns over those periods, so they must lie within
                // the grid.
                foreach (var entryFormula in shiftFormulas.Where(n => n.Formula is IEntryFormula).Select(n => (IEntryFormula) n.Formula))
                {
                    var formulaPeriod = entryFormula.GetPeriod(m_formulaSunday, Department);
                    
                    if (!m_internalPeriod.ContainsPeriod(formulaPeriod))
                    {
                        m_internalPeriod = m_internalPeriod.Expand(formulaPeriod);
                    }
                }
            }

            // Cached lookups are dropped so they are rebuilt on next use.
            m_shortCuts = null;
            m_shiftTypes = null;
            m_isGroupingByWorkareaDisabled = Department.Arbeitsbereiche.All(c => c.Sort == -1);

            m_bonus = bonuses;
            // The grid must be loaded before the formulas, because entry formulas read grid row
            // slices.
            LoadMatrixData();
            LoadShiftFormulas(shiftFormulas, null, m_formulaSunday);
        }

        /// <summary>
        /// Recalculates formulas for all loaded contracts or for one. Each formula is reset and
        /// then calculated with its configured parameters. Nothing happens without a roster type.
        /// An empty list still replaces m_formulas.
        /// </summary>
        public void LoadShiftFormulas(IList<FormulaInstanz> shiftFormulas, [CanBeNull] ts_DataContract contract = null, DateTime? formulaDate = null)
        {
            if (ShiftDayPlan == null)
                return;

            IList<ts_DataContract> contracts;
            if (contract != null)
            {
                contracts = new[] { contract };
            }
            else
            {
                contracts = m_contracts.Select(n => n).ToList();
            }

            // Removes duplicates so each contract becomes one dictionary key; ToDictionary below
            // would throw on duplicates.
            contracts = contracts.Distinct().ToList();

            m_formulas = shiftFormulas ?? new List<FormulaInstanz>(0);
            if (m_formulas.Count == 0) return;
            
            // The explicit date is used if given, otherwise FormulaSunday.
            var date = formulaDate ?? FormulaSunday;

            foreach (var formulaGroup in m_formulas.GroupBy(n => GroupByInterface(n.Formula)))
            {
                switch (formulaGroup.Key)
                {
                    case nameof(IEntryFormula):
                        {
                            // Entry formulas with the same period share one model, built from each
                            // contract's grid slice for that period.
                            foreach (var periodGroup in formulaGroup.GroupBy(n => ((IEntryFormula)n.Formula).GetPeriod(date, Department)))
                            {
                                var period = periodGroup.Key;

                                // Columns count from the internal start and the end is inclusive.
                                // A 7-day period starting 9 days after the internal start reads
                                // columns 9 to 15.
                                var contractsWithEntries = contracts.ToDictionary(n => n, n => this.m_dutyRoster.GetRow(n).GetRawDataRange(period.Start.Subtract(m_internalPeriod.Start).Days, period.Start.Subtract(m_internalPeriod.Start).Days + period.NumDays - 1));
                                
                                var model = new ShiftEntryFormulaCalculationModel(period, ShiftDayPlan, contractsWithEntries, Department, m_userContext);

                                foreach (var formulaInstanz in periodGroup)
                                {
                                    formulaInstanz.Formula.Reset();
                                    formulaInstanz.Formula.Calculate(model, formulaInstanz.FormulaConfiguration.FormulaParameter);
                                }
                            }

                            break;
                        }

                    case nameof(ICastFormula):
                        {
                            {
                                // Cast formulas share one dictionary of empty cast lists per
                                // contract, and a one-day period at the formula date.
                                var contractsWithCasts = contracts.ToDictionary(n => n, n => new List<ts_DataCast>(0));
                                foreach (var formulaInstanz in formulaGroup)
                                {
                                    var model = new CastCountingFormulaModel { Period = new Zeitraum(date), Department = Department, ContractsWithCasts = contractsWithCasts };
                                    formulaInstanz.Formula.Reset();
                                    formulaInstanz.Formula.Calculate(model, formulaInstanz.FormulaConfiguration.FormulaParameter);
                                }

                                break;
                            }
                        }
                    case nameof(IShiftEntrySumItemFormulaBase):
                        {
                            // Sum item formulas receive no duty days, only the contracts and a
                            // one-day period at the formula date.
                            var contractsWithEntries = contracts.ToDictionary(n => n, n => Array.Empty<DutyDay>());

                            var model = new ShiftEntryFormulaCalculationModel(new Zeitraum(date), ShiftDayPlan, contractsWithEntries, Department, m_userContext);

                            foreach (var formulaInstanz in formulaGroup)
                            {
                                formulaInstanz.Formula.Reset();

                                // Hier muss keine Periode durchlaufen werden,
                                // da Datumsbereich ausgegebenen wird.

                                formulaInstanz.Formula.Calculate(model, formulaInstanz.FormulaConfiguration.FormulaParameter);
                            }

                            break;
                        }

                    // Formulas matching none of the interfaces are calculated the same way as sum
                    // item formulas.
                    case "":
                        {
                            var contractsWithEntries = contracts.ToDictionary(n => n, n => Array.Empty<DutyDay>());

                            var model = new ShiftEntryFormulaCalculationModel(new Zeitraum(date), ShiftDayPlan, contractsWithEntries, Department, m_userContext);

                            foreach (var instanz in formulaGroup)
                            {
                                instanz.Formula.Reset();
                                instanz.Formula.Calculate(model, instanz.FormulaConfiguration.FormulaParameter);
                            }

                            break;
                        }
                }

            }
        }

        /// <summary>
        /// Date form of the internal period, set at the start of LoadMatrixData. It bounds cast and
        /// absence queries.
        /// </summary>
        private DatePeriod DataPeriod { get; set; }


        /// <summary>
        /// When true, LoadMatrixData creates an empty duty day for each day with no entry so that
        /// casts can attach. When false, casts on such days are not attached. Absences create
        /// entries either way.
        /// </summary>
        public bool AddEmptyDutyDays { get; set; }

        /// <summary>
        /// Without a reload list, the grid is rebuilt from scratch for all rows. With one, the
        /// existing grid is kept and only the listed contracts' entries are replaced. Casts,
        /// absences and possible shifts are then attached per contract.
        /// </summary>
        public void LoadMatrixData([CanBeNull] IList<ts_DataContractDepartment> reloadContracts = null)
        {
            DataPeriod = DatePeriod.GetDatePeriodFromDateTimePeriod(m_internalPeriod);

            IList<ts_DataContractDepartment> contracralviVia;
            if (reloadContracts == null)
            {
                contracralviVia = m_contractPerso.Select(n => n.ContractPerso).ToList();

                m_dutyRoster = new DutyRoster(m_internalPeriod, Contracts);
            }
            else
            {
                contracralviVia = reloadContracts;
            }

            var filter = new DienstplanFilter(m_internalPeriod);

            filter.DutyRosterType = ShiftDayPlan;
            filter.ContracralviVia = contracralviVia;

            // Without a roster type, every roster type that has an entry type rank is queried, and
            // only the latest debit entries are kept below.
            if (ShiftDayPlan == null)
                filter.DienstplanEintragArten = ts_evt.DataCache.GetMasterDataList<ts_DataRosterType_C, ts_DataRosterType>().Where(n => n.DutyRosterEntryTypeRank != null).ToList();

            if (GetPreloadBonus() || PreLoadBonus)
                filter.PreLoad = DienstplanFilter.PreLoading.Bonus;

            // Single query for all contracts over the internal period. The entries are grouped by
            // ContractId below.
            var rostersDic = new ts_DataDutyRoster_C(ts_evt.aktConnection, filter, m_userContext);

            if (this.PreLoadTasks)
            {
                this.LoadTasks(rostersDic);
            }

            var entryPerContractLookup = (ShiftDayPlan == null ?  ts_DataDutyRoster_C.GetLatestDebit(rostersDic).ToList() : rostersDic.GetDutyDays().ToList()).ToLookup(n => n.ContractId);

            var persons = contracralviVia.Select(n => n.Contract.Person).ToList();

            ILookup<int, ts_DataCast> castPerDpLookup;

            // Casts come from the schedule manager's activities when available, otherwise from the
            // whole data period. They are grouped by person.
            if (this.SpielplanManager != null && this.SpielplanManager.Activities != null)
            {
                castPerDpLookup =
                    ArtisticDutyRosterManager.GetCast( this.SpielplanManager.Activities, persons, this.ArtisticManagerSetting?.ShowCanceledActivityCast ?? false, this.ArtisticManagerSetting?.PreLoadActivityData ?? ActivityFilter.PreLoading.None, m_userContext).ToLookup(n => n.PersonId);
            }
            else
            {
                castPerDpLookup =
                    ArtisticDutyRosterManager.GetCast(DataPeriod, persons, this.ArtisticManagerSetting?.ShowCanceledActivityCast ?? false, this.ArtisticManagerSetting?.PreLoadActivityData ?? ActivityFilter.PreLoading.None, m_userContext).ToLookup(n => n.PersonId);
            }

            ILookup<ts_DataPerson, CastShift> shiftsFromProduction = null;
            ILookup<int, ts_DataPersStatus> absenceDic = null;

            // Absences are loaded only in artistic mode and are grouped by person id.
            if (this.ArtisticManagerSetting != null)
            {
                absenceDic = ArtisticDutyRosterManager.GetAbsentData(DataPeriod, persons, this.ArtisticManagerSetting?.ShowCanceledActivityCast ?? false, null, null).ToLookup(n => n.PersonId);

                // Possible shifts come from the master variant's possible cast dates for the
                // requested period.
                if (this.ArtisticManagerSetting.WithNotCastBasicCast)
                {
                    shiftsFromProduction = PossibleCastDates.GetPossibleCastDate(persons, Period, null, new[] { ts_DataVariant_C.GetMasterVariant() }, DispoTools.FirstStudyCastRank, m_userContext)
                    .Select(n => new CastShift(n.Person, n.Activity) { Description = n.Description, FontStyle = AppointmentService.GetFontStyleFromStatus(n.Activity.AppStatus, n.Activity.ActivityType.IsPerformance) }).ToLookup(n => n.Person);
                }
            }

            // Each contract is handled once even if several rows share it. On reload its old
            // entries are deleted before the new ones are added.
            foreach (var contract in contracralviVia.Select(n => n.Contract).Distinct())
            {
                var c = contract;

                var dienstplanEintraege = entryPerContractLookup[c.ContractId].ToList();

                if (reloadContracts != null)
                {
                    m_dutyRoster.DeleteEintraege(c);
                }

                // Entries get the loaded contract instance so that all of them share it.
                dienstplanEintraege
                  .ForEach(n => n.Contract = c);

                m_dutyRoster.AddEintraege(c, dienstplanEintraege);

                var castPerDp = castPerDpLookup[contract.PersonId];

                if (ArtisticManagerSetting != null)
                {
                    castPerDp = ArtisticDutyRosterManager.FilterCastByContract(c, DataPeriod, ArtisticManagerSetting.CastFormulaTools.DepartmentInformationService, castPerDp, ArtisticManagerSetting.ShowAllCastsInPrimaryContract);
                }

                var castPerDpDateLookup = castPerDp.ToLookup(n => n.Activity.Date);
                
                var shiftsFromProductionByPerson = shiftsFromProduction != null ? shiftsFromProduction[c.Person].ToLookup(n => n.Activity.Date) : null;

                // Only days in the overlap of the contract period and the requested period get
                // casts, possible shifts and absences. Entries in the internal margin keep none.
                var periodOverlap = c.Period.GetOverlappingPeriod(Period);
                if (periodOverlap != null)
                {
                    foreach (DateTime day in periodOverlap.Value.Days)
                    {
                        var entry = this.m_dutyRoster.GetEintrag(c, day);

                        if (entry == null)
                        {
                            if (!AddEmptyDutyDays)
                            {
                                continue;
                            }

                            // New empty entries use the loaded roster type and are put into the
                            // grid.
                            entry = new DutyDay(Date.FromDateTime(day), ShiftDayPlan, c);
                            m_dutyRoster.SetEntry(entry);
                        }

                        if (shiftsFromProduction != null)
                        {
                            entry.PossibleShifts = shiftsFromProductionByPerson[day].ToList();
                        }
                        
                        // The cast list is replaced on every load rather than appended.
                        entry.Cast = castPerDpDateLookup[day].ToList();
                    }

                    var periodOverlapAsDatePeriod = DatePeriod.GetDatePeriodFromDateTimePeriod(periodOverlap.Value);

                    if (absenceDic != null)
                    {
                        foreach (var absentdata in absenceDic[contract.PersonId])
                        {
                            // Each absence is clipped to the overlap. Every day inside it gets a
                            // PersStatusWorkShift appended, and an entry is created for that day
                            // if it is missing.
                            var currentObjperiod = new DatePeriod(absentdata.StartDate, absentdata.EndDate);
                            var overlapping =
                                currentObjperiod.GetOverlappingPeriod(periodOverlapAsDatePeriod);

                            if (overlapping != null)
                            {
                                foreach (Date day in overlapping.Value.Days)
                                {
                                    var entry = m_dutyRoster.GetEintrag(c, day.ToDateTime());

                                    if (entry == null)
                                    {
                                        entry = new DutyDay(day, ShiftDayPlan, c);
                                        m_dutyRoster.SetEntry(entry);
                                    }


                                    if (entry.ArtisticAbsentWorkShift == null)
                                    {
                                        entry.ArtisticAbsentWorkShift = new List<AbsentWorkShift>() { new PersStatusWorkShift(absentdata, day) };
                                    }
                                    else
                                    {
                                        entry.ArtisticAbsentWorkShift.Add(new PersStatusWorkShift(absentdata, day));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool GetPreloadBonus()
        {
            if (!this.Validator.ValidationsDictionary.Values.Select(n => n.OfType<BonusValueValidationRule>()).Any())
            {
                return this.Validator.ValidationsDictionary.Values.SelectMany(n => n.OfType<AccountValueValidationRule>()).Any(n => n.NeedsBonus);
            }

            return true;
        }


        /// <summary>
        /// Loads cost unit working time for the given rosters. Each must be a ts_DataDutyRoster,
        /// otherwise Cast throws.
        /// </summary>
        private void LoadTasks([NotNull] IEnumerable<IDutyRoster> roster)
        {
            ts_DataDutyRoster_C.LoadCostUnitWorkingTime(roster.Cast<ts_DataDutyRoster>());
        }

        [CanBeNull]
        public DutyDay GetDienstplanEintrag([NotNull] ts_DataContract contract, DateTime date, bool addNew)
        {
            if (m_dutyRoster == null)
                throw new InvalidOperationException("Internal Data not loaded! Use LoadData first!");

            if (ShiftDayPlan == null)
                throw new InvalidOperationException("Im Modus für letzten Sollplan können keine Daten erstellt werden!");

            if (contract.Period.ContainsDate(date) == false)
                return null;

            var idpE = m_dutyRoster.GetEintrag(contract, date);

            if (addNew)
            {
                if (idpE == null)
                {
                    idpE = new DutyDay(Date.FromDateTime(date), ShiftDayPlan, contract);
                    m_dutyRoster.AddEintrag(idpE);
                }

                if (idpE.DutyRoster == null)
                    idpE.CreateDutyRosterEntry();
            }

            return idpE;
        }

        [CanBeNull]
        public DutyDay GetDienstplanEintrag([NotNull] ts_DataContract contract, DateTime date)
        {
            return GetDienstplanEintrag(contract, date, false);
        }


        /// <summary>
        /// Puts the entry into the grid at its contract and day, as done for new entries in
        /// LoadMatrixData.
        /// </summary>
        public void SetDienstplanEintrag(DutyDay entry)
        {
            m_dutyRoster.SetEntry(entry);
        }

        [NotNull]
        public DutyDay[] GetEintraegeByDateAndShiftStart(DateTime dutyEntryDate, TimeSpan shiftStart)
        {
            return m_dutyRoster.GetEintraege(dutyEntryDate).Where(a => a != null && a.WorkShifts.Any(n => n.Start.HasValue && n.Start.Value.TimeOfDay == shiftStart)).ToArray();
        }

        [NotNull]
        public DutyDay[] GetEintraegeByDateAndShiftEnd(DateTime dutyEntryDate, TimeSpan shiftEnd)
        {
            return m_dutyRoster.GetEintraege(dutyEntryDate).Where(a => a != null && a.WorkShifts.Any(n => n.End.HasValue && n.End.Value.TimeOfDay == shiftEnd)).ToArray();
        }

        [NotNull]
        public IList<DutyDay> GetEintraege()
        {
            return GetDutyDays().ToList();
        }

        [NotNull]
        public IEnumerable<DutyDay> GetDutyDays()
        {
            return m_dutyRoster.GetEintraege();
        }

        public void ReLoadTasks()
        {
            LoadTasks(GetEintraege().Where(n => n.DutyRoster != null).Select(n => n.DutyRoster));
        }

        [NotNull]
        public IDutyRosterRow GetDutyRosterRow([NotNull] ts_DataContractDepartment contractPerso)
        {
            if (m_dutyRoster == null)
                throw new NullReferenceException("Internal Data not loaded! Use LoadData first!");
            
            var row = m_dutyRoster.GetRow(contractPerso.Contract);

            var startColumn = m_period.Start.Subtract(m_internalPeriod.Start).Days;

            var dienstplanzeile = new DienstplanZeile(contractPerso, row, FormulaSunday, startColumn, Period.NumDays);

            if (m_isGroupingByWorkareaDisabled)
            {
                return dienstplanzeile;
            }

            dienstplanzeile.IsStartOfSection = m_contractPersoIdDict[contractPerso.ContractDepartmentId].IsStartOfSection;
            dienstplanzeile.IsEndOfSection = m_contractPersoIdDict[contractPerso.ContractDepartmentId].IsEndOfSection;

            return dienstplanzeile;
        }

        /// <summary>
        /// Reject handler of a check object: discards the entry's changes.
        /// </summary>
        private bool co_PerformReject(object sender, [NotNull] PerformActionEventArgs<DutyDay> e)
        {
            e.Data.RejectChanges();
            return true;
        }

        [CanBeNull]
        public IDataDienstplanEintrag GetDienstplanEintragOutOfRange(ts_DataContract contract, DateTime date)
        {
            if (m_dutyRoster.ContainsDay(date))
                return GetDienstplanEintrag(contract, date);

            var filter = new DienstplanFilter(new Zeitraum(date, date));
            filter.DutyRosterType = ShiftDayPlan;
            filter.Contract = contract;

            var dienstplanEintrag = new ts_DataDutyRoster_C(ts_evt.aktConnection, filter).FirstOrDefault();

            return dienstplanEintrag != null ? new DutyDay(dienstplanEintrag) : null;
        }


        /// <summary>
        /// Processes each entry in turn: recalculates hours, day-off count and credit, then
        /// collects warnings and delete messages. Without a ValidationError handler, or without
        /// findings, dirty entries are applied at once; otherwise a check object is collected for
        /// the handler. Returns whether any writable, unlocked entry was dirty.
        /// </summary>
        public bool Save([NotNull] IList<DutyDay> entries, bool noNewTransaction = false)
        {
            bool dirty = false;

            // Clears the validator's cached data for the affected contracts before they are
            // checked again.
            this.Validator.RemoveCacheEntries(entries.Select(e => e.Contract));

            // With noNewTransaction, the caller's transaction is used; CoPerformApply saves copied
            // entries this way.
            if (noNewTransaction == false)
            {
                ts_evt.aktConnection.StartTransaction();
            }

            try
            {
                var list = new List<ActualDebitDuty>();
                foreach (DutyDay entry in entries)
                {
                    var aud = new ActualDebitDuty(entry, entry.GetRegularPlanDutyRosterEntry());
                    list.Add(aud);
                }

                IList<ICheckObjects> retro = new List<ICheckObjects>();

                IDutyRosterEntryWarning retroarc = null;

                foreach (var saveable in list)
                {
                    // Locked entries are skipped completely: no reject, no recalculation and no
                    // effect on the result.
                    if (saveable.Actual.IsLocked) continue;

                    // Without write permission, the entry's changes are discarded instead of
                    // saved.
                    if (GetPermission(saveable.Actual) < GroupRight.CanWrite)
                    {
                        saveable.Actual.RejectChanges();
                        continue;
                    }

                    if (saveable.Actual.IsDirty)
                        dirty = true;

                    var warningsList = new List<IDutyRosterEntryWarning>(2);

                    // Creditable working time is used only for contracts with dynamic regular
                    // working time on that date. Warnings from the calculation go into
                    // warningsList.
                    saveable.Actual.BerechneStunden( warningsList, saveable.Debit?.DutyRoster, saveable.Actual.Contract.DynamicAssignRegularWorkingTime(saveable.Actual.Date2) ? ts_DataDutyRoster.UseCreditableWorkingTime.Yes : ts_DataDutyRoster.UseCreditableWorkingTime.No);
                    
                    if (saveable.Actual.Contract.DynamicAssignRegularWorkingTime(saveable.Actual.Date2) == false)
                    {
                        AssignDayOffCount(saveable.Actual, saveable.Debit);
                    }

                    AssignDayOffCredit(saveable.Actual);
                    
                    if (Validator is PersoDutyRosterValidator validator)
                        validator.CheckNightSleepTime(saveable.Actual, warningsList);

                    // The previous and next day may lie beyond the grid. The out-of-range lookup
                    // fetches them so the rules can see them.
                    var previousDay = GetDienstplanEintragOutOfRange(saveable.Actual.Contract, saveable.Actual.Date.AddDays(-1));
                    var nextDay = GetDienstplanEintragOutOfRange(saveable.Actual.Contract, saveable.Actual.Date.AddDays(1));
                    // Rules are chosen by the contract type's PersoParameter. A failing rule adds
                    // its warning only when it returned one with priority 10 or lower.
                    if (Validator.ValidationsDictionary.TryGetValue(saveable.Actual.Contract.ContractType.PersoParameter,
                        out IList<IDutyRosterEntryValidationRule> items))
                    {
                        foreach (IDutyRosterEntryValidationRule drevRule in items)
                        {
                            if (!drevRule.ValidateEntry(saveable.Actual.ContractDepartment, saveable.Actual, previousDay, nextDay, out retroarc) && retroarc != null &&
                                retroarc.Priority <= 10)
                                warningsList.Add(retroarc);
                        }
                    }

                    var bonusDeleteMessage = GetBonusDeleteMessage(saveable.Actual);
                    var castJobAndUnitWorkingTimeDeleteMessage = GetCostUnitWorkingTimeAndCastDeleteMessage(saveable.Actual);

                    // Linked activity messages are skipped when the department schedules tasks
                    // automatically.
                    var dutyActivitiesDeleteMessage = Department.AutoScheduleTasks ? null : GetActivitiesDeleteMessage(new DienstAufgabenPlaner(saveable.Actual, this.SpielplanManager?.GetJobsOfDay(saveable.Actual.Date2)));

                    // Without a handler, a dirty entry is applied directly, whatever warnings or
                    // delete messages it has.
                    if (ValidationError != null)
                    {
                        // A check object is built when there are warnings for a changed entry with
                        // the dialog enabled, or when any delete message exists. Otherwise a dirty
                        // entry is applied directly.
                        if ((warningsList.Count > 0 && saveable.Actual.CompareOriginalValueWith(saveable.Actual.DutyRoster) == false && ShowWarningsDialog) 
                            || bonusDeleteMessage != null 
                            || dutyActivitiesDeleteMessage != null 
                            || castJobAndUnitWorkingTimeDeleteMessage != null)
                        {
                            // The check object is labelled with the person name and the short
                            // date, and lists all warnings and messages.
                            var checkbject = new CheckObject<DutyDay>(saveable.Actual, saveable.Actual.Contract.PersonName +" - " + saveable.Actual.Date.ToShortDateString());

                            foreach (IDutyRosterEntryWarning warning in warningsList)
                            {

                                checkbject.AddWarning(warning.Text);
                            }

                            if (bonusDeleteMessage != null)
                                checkbject.AddWarning(bonusDeleteMessage);

                            if (dutyActivitiesDeleteMessage != null)
                                checkbject.AddWarning(dutyActivitiesDeleteMessage);

                            if (castJobAndUnitWorkingTimeDeleteMessage != null)
                                checkbject.AddWarning(castJobAndUnitWorkingTimeDeleteMessage);

                            // Applying or rejecting is left to the ValidationError handler through
                            // these callbacks.
                            checkbject.PerformApply += CoPerformApply;
                            checkbject.PerformReject += co_PerformReject;

                            retro.Add(checkbject);
                        }
                        else if (saveable.Actual.IsDirty)
                        {
                            CoPerformApply(null, new PerformActionEventArgs<DutyDay>(saveable.Actual));
                        }
                    }
                    else if (saveable.Actual.IsDirty)
                    {
                        CoPerformApply(null, new PerformActionEventArgs<DutyDay>(saveable.Actual));
                    }
                }

                // Regular working time is assigned for the whole list, including entries whose
                // check objects are still pending.
                AssignRegularWorkingTime(list);

                if (ValidationError != null && retro.Count > 0)
                {
                    // Raised once with all check objects collected in this call.
                    ValidationError(this, new ValidationErrorEventArgs(retro));
                }
            }
            finally
            {
                // The transaction this call started is ended even when processing throws.
                // TransactionAdded fires only when an entry was dirty.
                if (noNewTransaction == false)
                {
                    int transactionId = ts_evt.aktConnection.EndTransaction();
                    if (dirty)
                    {
                        OnTransactionAdded(transactionId);
                    }
                }
            }
            return dirty;
        }

        /// <summary>
        /// Computes the day-off count of one day step by step; the first step that decides returns.
        /// Manual counts are never changed.
        /// </summary>
        public static void AssignDayOffCount([NotNull] DutyDay entry, [CanBeNull] DutyDay regularEntry)
        {
            // Free-day settings come from the free day time account, or default settings when it
            // has none.
            var settings = ts_DataTimeAccount_C.GetFreeDay()?.Settings as TimeAccountSettings.FreeSettings
                                      ?? new TimeAccountSettings.FreeSettings();

            if (entry.IsDayOffCountManual)
                return;

            // Contracts not starting on a Monday get 0 up to the following Sunday. For example, a
            // contract starting on a Wednesday gets 0 for that first partial week.
            if (entry.Contract.StartDate.HasValue)
            {
                if (entry.Date <= entry.Contract.StartDate.Value.GetNextWeekday( DayOfWeek.Sunday))
                {
                    if (entry.Contract.StartDate.Value.DayOfWeek != DayOfWeek.Monday)
                    {
                        entry.DayOffCount = 0;
                        return;
                    }
                }
            }

            if (entry.DutyRoster != null)
            {
                // The count is the FreeDays account value, plus FreeDaysWithoutProcessing when
                // that is positive and configured to count as free.
                entry.DayOffCount = entry.AccountValue(ts_DataTimeAccount.eFormula.FreeDays);
                // prüfen ob sonstige Gutschrift als Prämie gewählt wurde und als Freie Tage gewählt wurde
                var otherResult = entry.AccountValue(ts_DataTimeAccount.eFormula.FreeDaysWithoutProcessing);
                if (otherResult > 0
                    && settings.FormulasCountAsFree.Contains(ts_DataTimeAccount.eFormula.FreeDaysWithoutProcessing))
                {
                    entry.DayOffCount += otherResult;
                }
            }

            if (entry.DayOffCount > 0)
                return;

            // A day with only paid-off minutes counts as one day off.
            if (entry.TotalWorkingMinutes == 0 && entry.PaidOffWorkingMinutes > 0)
            {
                entry.DayOffCount = 1;
                return;
            }

            if (entry.TotalWorkingMinutes > 0)
                return;

            if (entry.HasArbeitszeitTypen() == false)
                return;

            // For a KrfAlDayOff shift whose sick account debits time from the quota, the regular
            // plan entry's count is copied.
            if (regularEntry != null  && entry.ContainsFormula(ts_DataTimeAccount.eFormula.KrfAlDayOff, true, out var shift))
            {
                var sickAccountSettings = (shift.TimeAccount.GetTimeAccountTarifSettings<TimeAccountSettings.SickAccountSettings>(entry.Contract.ContractType.PersoParameter));

                if (sickAccountSettings.DebitTimeFromQuota)
                {
                    entry.DayOffCount = regularEntry.DayOffCount;
                    return;
                }
            }

            // Example: 5 workdays and 2 free days per week gives 2 == 7 - 5, so any such day
            // qualifies. The count is then the sum of the configured free-formula account values.
            if (entry.Contract.GetFreeDaysPerWeek(entry.Date2) == 7 - entry.Contract.GetNumberOfWorkdays(entry.Date2) || entry.Contract.IsFreeDay(entry.Date))
            {
                entry.DayOffCount = settings.FormulasCountAsFree.Sum(n => entry.AccountValue(n));
            }
        }
      
        [CanBeNull]
        private string GetBonusDeleteMessage([NotNull] DutyDay t)
        {
            if (t.IsNew || t.HasArbeitszeit())
                return null;

            var message = t.BonusList.Where(n => n.BonusType.IsPresenceBonus).JoinToString(", ", n => n.BonusType.Name);

            if (string.IsNullOrEmpty(message))
                return null;

            return string.Format(Perso.Properties.Resources.DienstplanManager_GetBonusDeleteMessage, message);
        }

        [CanBeNull]
        private string GetActivitiesDeleteMessage([NotNull] DienstAufgabenPlaner t)
        {
            if (t.Duty.IsNew || t.Duty.HasArbeitszeit())
                return null;

            var workingTimeMessage = GetCostUnitWorkingTimeGroupedActivitiesString(t.Duty);

            if (string.IsNullOrEmpty(workingTimeMessage))
                return null;

            return string.Format(Perso.Properties.Resources.DienstplanManager_RemoveLinkedActivities, workingTimeMessage);
        }


        [CanBeNull]
        private string GetCostUnitWorkingTimeAndCastDeleteMessage([NotNull] DutyDay entry)
        {
            if (entry.IsNew || entry.HasArbeitszeit())
                return null;

            var message = entry.CostUnitWorkingTime
                .JoinToString(",", n => n.CostUnit == null ? "*" : n.CostUnit.Description)
                .Add(entry.Cast.JoinToString(", ", n3 => n3.ToString()), ", ");

            if (string.IsNullOrEmpty(message))
                return null;

            return string.Format(Perso.Properties.Resources.DienstplanManager_RemoveCostUnitTimes, message);
        }

        public string GetCostUnitWorkingTimeGroupedActivitiesString([CanBeNull] DutyDay dpe)
        {
            if (dpe == null)
                return string.Empty;
            return GetCostUnitWorkingTimeGroupedActivitiesString(dpe.CostUnitWorkingTime, dpe.Cast);
        }

        private string GetCostUnitWorkingTimeGroupedActivitiesString([NotNull] IEnumerable<ts_DataCostUnitWorkingTime> costUnitWorkingTimes, IEnumerable<ts_DataCast> cast)
        {
            return string.Empty
                   .AddLine(cast.OrderBy(n => n.StartOffsetMinutes).JoinToString("\r\n\t", GetJobText))
                   .AddLine(costUnitWorkingTimes.JoinToString("\r\n", awt => awt.CostUnit?.Description.AddWithBrackets(awt.Minutes.MinutesToHourMinuteString() + " " + Perso.Properties.Resources.DienstplanManager_Hours)));
        }

        private string GetJobText([NotNull] ts_DataCast activityCast)
        {
            if (activityCast.Activity == null)
                return string.Empty;
            var activityText = activityCast.Activity.ActivityType.ActivityTypeCategory ==
                               ActivityTypeCategory.Absence
                ? activityCast.Period.ToString("HH:mm")
                : activityCast.Activity.ToString("times stage.shortname");
            if (activityCast.ActivityJob != null)
            {
                var personalTime = string.Empty;
                if (activityCast.Activity.Period != activityCast.ActivityJob.Period)
                {
                    personalTime = activityCast.ActivityJob.Period.ToString("HH:mm");
                }

                personalTime = personalTime.AddWithSpace(activityCast.ActivityJob.Name.Add(activityCast.ActivityJob.RoleType.Name, " / "));
                activityText = activityText.Add(personalTime, " - ");
            }

            return activityText;
        }

        #region Nachbearbeitung / Regelabweichung

        /// <summary>
        /// Places the early shift after the rest that follows the latest work of the last two days,
        /// sized to the contract's working time plus breaks. Example: a previous end of 22:00 with
        /// 660 sleep minutes starts at 09:00; 480 minutes plus a 30-minute break gives an end of
        /// 17:30.
        /// </summary>
        public void SetEarliestShift([NotNull] DutyDay dpe)
        {
            var previousDpe = GetDienstplanEintrag(dpe.Contract, dpe.Date.AddDays(-1));
            var theDayBeforeThePreviousDay = GetDienstplanEintrag(dpe.Contract, dpe.Date.AddDays(-2));

            if (previousDpe == null || previousDpe.IsEmpty)
                return;

            double hours = 0;
            // When the previous day is a free day, the contract's minimum free time in hours
            // applies, and the day before it must have an entry.
            if (previousDpe.ContainsFormula(ts_DataTimeAccount.eFormula.FreeDays, true))
            {
                hours = previousDpe.Contract.ContractType.PersoParameter.MinimumFreeTime;
                if (theDayBeforeThePreviousDay == null || theDayBeforeThePreviousDay.IsEmpty)
                    return;
            }

            var previousPeriods = previousDpe.GetPeriods();
            // Without a day before the previous one, its periods fall back to the previous day's
            // periods.
            var theDayBeforeThePreviousDayPeriods = theDayBeforeThePreviousDay == null ? previousPeriods : theDayBeforeThePreviousDay.GetPeriods();

            DateTime maxEnd;

            if (previousPeriods.Count == 0)
            {
                if (theDayBeforeThePreviousDayPeriods.Count == 0)
                    return;
                maxEnd = theDayBeforeThePreviousDayPeriods.Max(n => n.End);
            }
            else
            {
                maxEnd = previousPeriods.Max(n => n.End);
            }

            // Late and night shifts are cleared before the working-time check, so they are cleared
            // even when no early shift is then set.
            dpe.GetWorkShift(ts_Schicht.Late).ClearShift(false, false);
            dpe.GetWorkShift(ts_Schicht.Night).ClearShift(false, false);

            var workingTime = dpe.Contract.WorkingMinutesByDate(dpe.Date, true);

            if (workingTime <= 0 || dpe.HasNoBreak)
                return;

            // A break's duration is added for each rule whose threshold the net working time
            // strictly exceeds.
            var breaks = dpe.Contract.BrakeRulesByDate(dpe.Date2).Break.Where(workBreak => workingTime > workBreak.AfterWorkingMinutes).ToList();

            foreach (var workBreak in breaks)
            {
                workingTime += workBreak.DurationMinutes;
            }

            var early = dpe.GetWorkShift(ts_Schicht.Early);

            DateTime start;
            
            if (hours > 0)
                start = maxEnd.AddHours(hours);
            else
                start = maxEnd.AddMinutes(dpe.Contract.ContractType.PersoParameter.NightTimeSleepMinutes);

            var end = start.AddMinutes(workingTime);

            early.Period = new Zeitraum(start, end);
        }

        #endregion

        #region Save

        /// <summary>
        /// For dancers, the edited day is first copied to the contracts in CopyShiftToContracts and
        /// saved in the current transaction. Then the entry itself is saved unless regular working
        /// time is dynamic. When shift times changed, linked duties are replanned. Finally
        /// EintragSaved is raised.
        /// </summary>
        private bool CoPerformApply(object sender, [NotNull] PerformActionEventArgs<DutyDay> e)
        {
            if(e.Data.Contract.Person.ContactCategory.PersonCategoryType == ts_DataContactCategory.ralviVianCategoryType.Dancer)
            {
                var additionalSaveEntries = new List<DutyDay>(e.Data.ContractDepartment.CopyShiftToContracts.Count);

                foreach (var contract in e.Data.ContractDepartment.CopyShiftToContracts)
                {
                    // addNew creates the target day if needed. Null comes back only when the date
                    // is outside the target contract.
                    var additionalSaveEntry = GetDienstplanEintrag(contract, e.Data.Date, true);
                    {
                        if (additionalSaveEntry == null)
                            continue;

                        // A target is overwritten only when it is new or when it matched the
                        // source's original values.
                        if (additionalSaveEntry.IsNew || e.Data.CompareOriginalValueWith(additionalSaveEntry.DutyRoster))
                        {
                            additionalSaveEntry.ApplyDataFrom(e.Data.DutyRoster);
                            additionalSaveEntries.Add(additionalSaveEntry);
                        }
                    }
                }
                Save(additionalSaveEntries, true);
            }

            // Both values are read before e.Data.Save runs, so the planning below uses the state
            // from before the save.
            bool timesChanged = e.Data.ShiftTimesChanged;
            var isNew = e.Data.IsNew;

            if (e.Data.Contract.DynamicAssignRegularWorkingTime(e.Data.Date2) == false)
            {
                e.Data.Save(m_userContext);
            }

            // Existing entries lose duties that no longer fit. With automatic scheduling, an entry
            // without casts gets the best matching duties.
            if (timesChanged)
            {
                var intelliplanner = new DienstAufgabenPlaner(e.Data, this.SpielplanManager?.GetJobsOfDay(e.Data.Date2));

                if (!isNew)
                    intelliplanner.RemoveOrphanedDuties();

                if (Department.AutoScheduleTasks && e.Data.Cast.Count == 0)
                    intelliplanner.PlanBestMatchingDuties();
            }
            OnEintragSaved(e.Data);

            return true;
        }
        #endregion Save

        /// <summary>
        /// Manual credits are kept. A day without shifts, or without a working cycle or with an
        /// invalid cycle offset, gets 0. Otherwise the credit comes from the cycle entry for that
        /// date.
        /// </summary>
        private void AssignDayOffCredit([NotNull] DutyDay entry)
        {
            if (entry.IsDayOffCreditManual)
                return;

            if ((entry.GetNumberOfShifts() == 0))
            {
                entry.DayOffCredit = 0;
                return;
            }

            var contractWorkingCycle = entry.Contract.GetContractPersoWorkingCycle(entry.Date);

            if(contractWorkingCycle == null || !contractWorkingCycle.IsOffsetValid)
            {
                entry.DayOffCredit = 0;
                return;
            }
            
            var workingCycleEntry = WorkingTimeModelTools.GetCycleEntry(contractWorkingCycle, entry.Date);

            entry.DayOffCredit = workingCycleEntry.DayOffCredit;
        }

        private void AssignDayOffCredits([NotNull] IList<DutyDay> entries)
        {
            foreach (var entry in entries)
            {
                AssignDayOffCredit(entry);
            }
        }

        // Zuweisen der Sollzeit
        private void AssignRegularWorkingTime([NotNull] IList<ActualDebitDuty> entries)
        {
            // Only contracts with dynamic regular working time, or with unpaid overtime above 0,
            // are processed, one calendar week at a time.
            foreach (var personalGroup in entries.Where(n => n.Actual.Contract.DynamicAssignRegularWorkingTime(n.Actual.Date2) || n.Actual.Contract.ContractType.UnpaidOvertimeMinutes > 0)
                                                        .GroupBy(n => n.Actual.Contract))
            {
                var c = personalGroup.Key;

                foreach (IGrouping<YearWeek, ActualDebitDuty> yearWeekGroup in personalGroup.GroupBy(n => n.Date.GetYearWeek()))
                {
                    var yearWeek = yearWeekGroup.Key;

                    // The week's remaining days are taken from the grid. For example, saving a
                    // Tuesday and a Thursday adds the other five days, so all seven go to the
                    // calculation in date order.
                    var otherEntries = yearWeek.Period.Days.Except(yearWeekGroup.Select(n => n.Date)).Select(n => GetDienstplanEintrag(c, n)).Where(n => n != null).Select(n => new ActualDebitDuty(n, n.GetRegularPlanDutyRosterEntry())).ToList();
                    var allEntries = otherEntries.Union(yearWeekGroup).OrderBy(n => n.Date).ToList();

                    RegularWorkingTimeManager.Calculate(yearWeek.Period, c, allEntries);
                }
            }
        }

        [NotNull]
        public Schichtanwesenheitsplan GetSchichtanwesenheiten()
        {
            return new Schichtanwesenheitsplan(this);
        }

        [NotNull]
        public ZulagenManager GetZulagenManager(DateTime day)
        {
            return new ZulagenManager(this, day);
        }

        [NotNull]
        public DienstplanSpalte GetDienstplanSpalte(DateTime tag)
        {
            return new DienstplanSpalte(m_dutyRoster.GetColumn(tag));
        }

        [NotNull]
        public IList<IDutyRosterEntryWarning> GetWarnings(ts_DataContractDepartment persoContract, DutyDay idpe)
        {
            IList<IDutyRosterEntryWarning> result = Validator.GetWarnings(persoContract, idpe);
            result.Any(w => w == null);
            return result;
        }

        public IList<IDutyRosterEntryWarning> GetWarnings(ts_DataContractDepartment persoContract, DateTime date)
        {
            var entry = GetDienstplanEintrag(persoContract.Contract, date);
            if (entry == null)
            {
                if (ArtisticManagerSetting != null)
                {
                    return Validator.GetWarnings(persoContract, new Date(date));
                }

                return new List<IDutyRosterEntryWarning>(0);
            }

            return Validator.GetWarnings(persoContract, entry);
        }

        /// <summary>
        /// Returns the contract tooltip only when the department's print permission includes
        /// Activity; otherwise an empty string.
        /// </summary>
        public static string GetToolTip([NotNull] ts_DataContractDepartment contractPerso, DateTime date)
        {
            if (contractPerso.WorkArea.Department.PrintPermission.HasFlag(DienstplanArtenPermission.Activity))
                return ToolTipTools.GetContractToolTipText(contractPerso, date);
            return string.Empty;
        }
        #endregion




        /// <summary>
        /// Builds the contract filter: work areas take precedence over the department, and the
        /// ensemble and artistic options narrow it. Contracts with a hidden part-time period that
        /// fully covers the requested period are dropped before the rows are created.
        /// </summary>
        private DutyRosterContractRow[] LoadPersoContracts(Zeitraum period)
        {
            var cf = new ContractFilter { Period = period, OnlyMainDepartment = false };

            if (WorkAreas != null)
            {
                cf.Workareas = WorkAreas;
            }
            else
            {
                cf.Department = this.Department;
            }

            if (ShowOnlyEnsemble)
            {
                // nur zahlen, die auch beim Ensemble dabei sind.
                cf.ContractTypeTypes = new[] { ts_DataContractType.ts_ContractTypesCategory.OwnerGroup };
            }

            cf.PreLoadingData = ContractFilter.PreLoading.Contract | ContractFilter.PreLoading.WorkArea | ContractFilter.PreLoading.ContractPartTimePeriods;

            // Task casts are preloaded unless all casts are shown in the primary contract.
            if (ArtisticManagerSetting != null && ArtisticManagerSetting.ShowAllCastsInPrimaryContract == false)
            {
                cf.PreLoadingData |= ContractFilter.PreLoading.TaskCast;
            }

            // With a production set, persons are restricted to its basic cast in the season of the
            // period. When no season matches, there is no person restriction.
            if(ArtisticManagerSetting?.Production != null)
            {
                var season = ts_DataSeason_C.GetSeasonFromPeriod(period);
                if (season != null)
                {
                    var basicCastFilter = new BasicCastFilter { Production = ArtisticManagerSetting.Production, Season = season };
                    var baiscCast = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);
                    cf.Persons = baiscCast.Select(n => n.Person);
                }
            }

            var contracts = new ts_DataContract_C(ts_evt.aktConnection, cf, m_userContext);

            if (contracts.Count == 0)
                return Array.Empty<DutyRosterContractRow>();

            // Work areas are always preloaded; birthdays only when requested.
            PersonPreload personPreLoad = (PreLoadBirthday ? PersonPreload.Birthday : PersonPreload.None);
            contracts.LoadPersonen(personPreLoad | PersonPreload.Workarea);

            var contracralviVia = ts_DataContract_C.FilterPersoContracts(contracts.Where(n => !n.ContractPartTimePeriods.Any(nn => nn.HideInDutyRoster && nn.Period.ContainsPeriod(cf.Period, PeriodComparisonType.FullyIncluded))).SelectMany(n => n.ContracralviVia), cf);
            return CreateDutyRosterContractRow(contracralviVia);
        }

        [NotNull]
        private DutyRosterContractRow[] CreateDutyRosterContractRow([NotNull] IEnumerable<ts_DataContractDepartment> contracts)
        {
            var items = contracts.OrderBy(n => n.SortKey).Select(n => new DutyRosterContractRow(n)).ToArray();

            int lastWorkAreaId = -1;

            for (int i = 0; i < items.Length; i++)
            {

                if (items[i].ContractPerso.WorkAreaId == lastWorkAreaId)
                    continue;

                lastWorkAreaId = items[i].ContractPerso.WorkAreaId;
                items[i].IsStartOfSection = true;

                if (i > 0)
                    items[i - 1].IsEndOfSection = true;

            }

            return items;
        }

        [NotNull]
        public IList<CellFormatAndText> GetShortCaption(bool issueWorkingMinutes, [NotNull] DutyDay entry)
        {
            var result = new List<CellFormatAndText>(3);

            foreach (var item in entry.WorkShifts.Where(n => !n.IsEmpty))
            {
                result.Add(new CellFormatAndText { Colors = item.Colors, FontStyle = item.FontStyle, Text = item.AbsentShift == null ? (issueWorkingMinutes ? item.WorkingMinutes.ToHourString() : "*") : item.AbsentShift.Code });
            }

            if (entry.ArtisticAbsentWorkShift != null)
            {
                foreach (var absentWorkShift in entry.ArtisticAbsentWorkShift.Where(n => n.AppStatus != eAppStatus.Storniert))
                {
                    string absentWorkShiftText = absentWorkShift.AbsentShift?.Code;
                    if (absentWorkShift is PersStatusWorkShift persStatusWorkShift)
                    {
                        if (persStatusWorkShift.PersStatus.CompensationWeekValue.HasValue)
                        {
                            // The week becomes year*100+week; for example, week 7 of a year Y
                            // gives Y*100+7. A later compensation week appends ">>" and an earlier
                            // one prefixes "<<".
                            var currentYearWeekValue = entry.Date2.GetYearWeek().Year * 100 + entry.Date2.GetYearWeek().Week;
                            if (persStatusWorkShift.PersStatus.CompensationWeekValue.Value > currentYearWeekValue)
                                absentWorkShiftText += ">>";
                            else if (persStatusWorkShift.PersStatus.CompensationWeekValue.Value < currentYearWeekValue)
                                absentWorkShiftText = "<<" + absentWorkShiftText;
                        }
                    }

                    result.Add(new CellFormatAndText { Colors = absentWorkShift.Colors, FontStyle = absentWorkShift.FontStyle, Text = absentWorkShiftText });
                }
            }


            var castShifts = entry.GetCastShifts();

            if (castShifts.Count > 0)
            {
                var cellFormatAndText = new CellFormatAndText();
                
                // Colors come from the first cast shift whose activity type has colors. The
                // background is a translucent tint, alpha 30, of the type's back color.
                var castActivity = castShifts.FirstOrDefault(n => !n.Activity.ActivityType.Colors.IsEmpty)?.Activity;
                
                // A cast belonging to another contract marks the cell with white on translucent
                // red, overriding the activity colors.
                var coverCast = castShifts.SelectMany(n => n.Casts).Any(n => n.ContractId.HasValue && n.ContractId != entry.Contract.ContractId);

                var backColor = Color.Empty;
                var foreColor = Color.Empty;

                if (castActivity != null)
                {
                    backColor = castActivity.ActivityType.BackColor.IsEmpty ? Color.White : Color.FromArgb(30, castActivity.ActivityType.BackColor);
                    foreColor = castActivity.ActivityType.ForeColor.IsEmpty ? Color.Black : castActivity.ActivityType.ForeColor;
                }

                if (castShifts.Any(n => n.Activity.ActivityType.IsPublic))
                    cellFormatAndText.FontStyle = FontStyle.Bold;

                if (castShifts.Any(n => n.Activity.ActivityStatus.Status == ts_AuffStatus.optional || n.Activity.ActivityStatus.Status == ts_AuffStatus.canceled))
                    cellFormatAndText.FontStyle |= FontStyle.Italic;

                cellFormatAndText.Colors = coverCast ? new BackAndForeColor(Color.White, Color.FromArgb(100, Color.Red)) : new BackAndForeColor(backColor, foreColor);

                // Shows hours when issueWorkingMinutes is set, otherwise the cast count, which
                // needs ArtisticManagerSetting to be set.
                cellFormatAndText.Text = issueWorkingMinutes ? (entry.WorkingMinutesWithPaidOffWorkingMinutes - entry.OtherWorkingMinutes).ToHourString() : this.ArtisticManagerSetting.CastFormulaTools.Count(castShifts.SelectMany(n => n.Casts)).ToString();

                // "C" is appended when every cast is a cover.
                if (!castShifts.SelectMany(n => n.Casts).Any(n => n.IsCover == false))
                    cellFormatAndText.Text += "C";


                if (castShifts.First().Start.Value.Hour < 14)
                {
                    result.Insert(0, cellFormatAndText);
                }
                else
                {
                    result.Add(cellFormatAndText);
                }
            }

            var canceledCastShifts = entry.GetCanceledCastShifts();
            // Cancelled casts are shown only in count mode and end the method, so possible casts
            // are then not shown.
            if (canceledCastShifts.Count > 0 && !issueWorkingMinutes)
            {
                var cellFormatAndText = new CellFormatAndText{FontStyle = FontStyle.Strikeout, Text = this.ArtisticManagerSetting.CastFormulaTools.Count(canceledCastShifts.SelectMany(n => n.Casts)).ToString()};
                if (canceledCastShifts.First().Start.Value.Hour < 14)
                {
                    result.Insert(0, cellFormatAndText);
                }
                else
                {
                    result.Add(cellFormatAndText);
                }

                return result;
            }

            var possibleCastShifts = entry.GetPossibleCastShifts().ToList();

            if (possibleCastShifts.Count > 0)
            {
                // Possible casts show as "?" plus their count in dark gray, bold when any of them
                // is a performance.
                result.Add(new CellFormatAndText {Colors = new BackAndForeColor(Color.Empty, Color.DarkGray), Text = "?" + possibleCastShifts.Count.ToString(), FontStyle = possibleCastShifts.Any(n=>n.Activity.ActivityType.IsPerformance) ? FontStyle.Bold : FontStyle.Regular});
            }

            return result;
        }

        /// <summary>
        /// Raised by CoPerformApply after each applied entry.
        /// </summary>
        protected virtual void OnEintragSaved(DutyDay eintrag)
        {
            EintragSaved?.Invoke(this, new DienstplanEventArgs(eintrag));
        }

        public event EventHandler<DienstplanEventArgs> EintragSaved;

        /// <summary>
        /// When it has subscribers, Save sends entries with warnings or delete messages here
        /// instead of applying them.
        /// </summary>
        public event ValidationErrorEventHandler ValidationError;


    }
}
