/*
 * Works out report data for a set of contracts over a report period: bonus entries from the report
 * matrices, duty cash positions from work-plan shifts, and the widened periods and loaded data the
 * matrices draw on. Rapporte, RaportLayout and AllTimeAccounts are lazy caches, each built on
 * first read and dropped by Clear whenever Contracts or ReportPeriod is assigned. InitializePeriod
 * and ExpandPeriod compute a load period per month and contract type, and
 * ExpandPeriodForWorkTimePeriodBonus widens it further. GetTotalPeriodAndYearMonthList merges
 * these into one total period. LoadDutyEntries, LoadArtisticData and
 * GetTimeAccountMonthValuesByContract read roster, bonus, artistic and month-value data from the
 * current connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Jalbeno.Core.Artistic;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Rapport.Formulas;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.TimeAccountSettings;
using Jalbeno.DataTypes;
using static Jalbeno.Perso.EinsatzPlan.ArtisticDutyRosterManager;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportManager : IRapportManager
    {
        /// <summary>
        /// Assigning through ReportPeriod clears every cache, so the next read reloads for the new
        /// period.
        /// </summary>
        private ReportPeriod m_reportPeriod;
        /// <summary>
        /// Filled by LoadData on the first read of Rapporte; null means not yet loaded or cleared.
        /// </summary>
        private IList<RapportMatrix> m_rapporte;
        private IList<ts_DataContract> m_contracts;

        private readonly RapportPrintSettings m_rapPrintsettings;
        /// <summary>
        /// Distinct report layouts of the contract types in m_contracts, cached until Clear.
        /// </summary>
        private List<ts_DataRapport> m_raports;

        /// <summary>
        /// Distinct time accounts from all columns of those layouts, cached until Clear.
        /// </summary>
        private IList<ts_DataTimeAccount> m_timeAccounts;

        private readonly IFormulaInformationRepository m_formulaInformationRepository;
        private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;
        private readonly IShiftService m_shiftService;

        public RapportManager(IFormulaInformationRepository formulaInformationRepository, IActivityDepartmentInformationService activityDepartmentInformationService, IShiftService shiftService)
        {
            m_formulaInformationRepository = formulaInformationRepository;
            m_activityDepartmentInformationService = activityDepartmentInformationService;
            m_shiftService = shiftService;
        }

        [NotNull]
        public IList<RapportMatrix> Rapporte
        {
            get
            {
                // Null after construction and after each Clear, so the first read after Contracts
                // or ReportPeriod changes triggers a reload.
                if (m_rapporte is null)
                {
                    LoadData();
                }
                return m_rapporte;
            }
        }

        [NotNull]
        public IList<ts_DataRapport> RaportLayout
        {
            get
            {
                if (m_raports is null)
                {
                    // Distinct() means contracts sharing a layout add it once. Contracts must be
                    // assigned before the first read, since Select throws on a null source.
                    m_raports = m_contracts.Select(n => n.ContractType.Rapport).Distinct().ToList();
                }
                return m_raports;
            }
        }

        /// <summary>
        /// gibt alle Zeitkonten der Rapportklasse zurück
        /// </summary>
        public IList<ts_DataTimeAccount> AllTimeAccounts
        {
            get
            {
                if (m_timeAccounts is null)
                {
                    // Columns without a time account are dropped, and an account used by several
                    // columns or layouts appears once. Built through RaportLayout, so the same
                    // precondition applies.
                    m_timeAccounts = RaportLayout.SelectMany(n => n.RapportColumns).Where(n => n.TimeAccount != null).Select(n => n.TimeAccount).Distinct().ToList();
                }
                return m_timeAccounts;
            }
        }

        [NotNull]
        public IList<ts_DataContract> Contracts
        {
            get => m_contracts;
            set
            {
                m_contracts = value;
                // Clearing keeps the cached matrices, layouts and time accounts in step with the
                // new contract list.
                Clear();
            }
        }

        [NotNull]
        public ReportPeriod ReportPeriod
        {
            get => m_reportPeriod;
            set
            {
                m_reportPeriod = value;
                Clear();
            }
        }

        /// <summary>
        /// Walks every column of every matrix and asks the matrix for bonus entries when its
        /// computed value is non-null. Reading Rapporte may load data first. The capacity of ten
        /// per matrix is only an initial size.
        /// </summary>
        public IList<IRoleBonusFee> GetBonus(bool wageTypeRequired, [CanBeNull] ts_DataCostUnit defaultCostUnit, bool onlyCurrencyValues = false)
        {
            List<IRoleBonusFee> result = new List<IRoleBonusFee>(Rapporte.Count * 10);
            foreach (RapportMatrix rapportMatrix in Rapporte)
            {
                for (int i = 0; i < rapportMatrix.Spalten.Length; i++)
                {
                    // Artistic contracts take every column. For other contracts, columns are
                    // filtered only when onlyCurrencyValues is true, and then a column counts only
                    // if its effective time account unit is currency.
                    if (rapportMatrix.Contract.OwnerGroup.IsArtistic || !onlyCurrencyValues || rapportMatrix.Spalten[i].EffectivTimeAccount.Unit == ts_DataTimeAccount.zkEinheit.zkEinheit_Waehrung)
                    {
                        var value = rapportMatrix.CalculateColumnValue(i);
                        if (!(value is null))
                        {
                            result.AddRange(rapportMatrix.GetBonus(i, value, wageTypeRequired, defaultCostUnit));
                        }
                    }
                }
            }
            return result;
        }

        public IList<DutyCashCommandPosInfo> CreateDutyCashCommandPositions(IList<ts_DataDepartment> departments, IList<ts_DataPerson> persons, Zeitraum period, [CanBeNull] ts_DataWageType defaultDutyWageType)
        {
            List<DutyCashCommandPosInfo> dutyCashCommandPosInfos = new List<DutyCashCommandPosInfo>();
            // Without a default duty wage type the empty list is returned. Qualifying status types
            // need a non-blank export name, must be absence types, and must either have no
            // ShowInDepartment or one among the given departments.
            if (defaultDutyWageType != null)
            {
                //Lese alle zu verwendenen StatusTypen
                HashSet<ts_DataAZTypen> dutyAzTypen = ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>().Where(t => !string.IsNullOrWhiteSpace(t.ExportName) && t.IsAbsent && (t.ShowInDepartment == null || departments.Any(d => d == t.ShowInDepartment)))
                                                                                            .ToHashSet();

                //Lese alle Dienste für diese Bereiche innerhalb dieser Zeitspanne
                TsDBA connection = ts_evt.aktConnection;
                // Rosters are limited to the period, the departments, the artistic-module
                // contracts of the given persons, and the work plan roster type.
                DienstplanFilter dienstplanFilter = new DienstplanFilter(period)
                {
                    Departments = departments,
                    Contracts = persons.SelectMany(p => p.Contracts).Where(c => c.OwnerGroup.Modul == ts_Module.Artistic)
                };
                dienstplanFilter.DutyRosterType = ts_DataRosterType_C.GetArbeitsplan();
                List<ts_DataDutyRoster> dutyRosters = new ts_DataDutyRoster_C(connection, dienstplanFilter).ToList();

                //Sortiere die Daten nach der abkürzung der StatusTypen und erstelle daraus eine Liste von "DutyCashCommandPosInfo"
                foreach (ts_DataDutyRoster row in dutyRosters)
                {
                    // Shifts of one roster row are grouped by export name. Two shifts of a day
                    // with the same export name and 120 and 60 working minutes become one position
                    // whose value is 180 minutes converted to hours.
                    foreach (var dutyWorkShifts in row.WorkShifts.Where(n => n != null && dutyAzTypen.Contains(n.ShiftType)).GroupBy(n => n.ShiftType.ExportName))
                    {
                        var dutyCashCommandPosInfo = new DutyCashCommandPosInfo()
                        {
                            DutyMark = dutyWorkShifts.Key,
                            Person = row.Contract.Person,
                            Date = row.Date,
                            DutyValue = dutyWorkShifts.Sum(n => n.WorkingMinutes).MinutesToHour()
                        };
                        dutyCashCommandPosInfos.Add(dutyCashCommandPosInfo);
                    }
                }
            }
            return dutyCashCommandPosInfos;
        }

        /// <summary>
        /// Only derived caches are reset; contracts and report period stay as assigned.
        /// </summary>
        private void Clear()
        {
            m_rapporte = null;
            m_raports = null;
            m_timeAccounts = null;
        }

        /// <summary>
        /// Chooses the base period for one month from the kind of time accounts, then moves its
        /// start back by maxDeviation days and its end forward by minDeviation days. visiblePeriod
        /// returns the displayed part: the calendar month when free days are shown, otherwise the
        /// base period before shifting.
        /// </summary>
        private static Zeitraum InitializePeriod(IList<ts_DataTimeAccount> timeAccounts, ts_DataPersoParameter tarif, bool forceFullMonth, YearMonth yearMonth, out Zeitraum visiblePeriod)
        {
            Zeitraum period;
            //Prüfen ob MonatWeek Rapport vorliegt, erweitere Zeitrraum auf ganze Monate
            bool isMonthWeekPeriod = timeAccounts.Any(a => a.IsMonthWeekPeriod);

            //Prüfe ob Todesfallzeitkonten vorhanden sind
            bool showFreeDays = !isMonthWeekPeriod && timeAccounts.Any(a => a.Formula.EqualsAny(ts_DataTimeAccount.eFormula.ab3361_1215_Gebundene_Urlaubs_Stunden, ts_DataTimeAccount.eFormula.ab212_3050_Freistellung));

            // Forcing the full month or showing free days both switch to the month-week layout.
            isMonthWeekPeriod |= forceFullMonth;
            isMonthWeekPeriod |= showFreeDays;

            if (isMonthWeekPeriod && !showFreeDays)
            {
                // When the list is empty, All returns true, so a forced full month with no
                // accounts still shows free days.
                showFreeDays = timeAccounts.All(a => !a.IsMonthWeekPeriod || a.Formula == ts_DataTimeAccount.eFormula.ab212_3050_Freistellung);
            }

            int maxDeviation = 2;
            int minDeviation = 0;

            //Zeitraum setzen
            bool anyNoneMonthWeekPeriod = timeAccounts.Any(a => !a.IsMonthWeekPeriod);
            // The final else is reached only for an empty list, because otherwise no account is
            // month-week and none is non-month-week at once.
            if (!isMonthWeekPeriod && anyNoneMonthWeekPeriod)
            {
                //entsprechend der Abweichung den Rapport Zeitraum nachjustieren
                period = yearMonth.GetZeitraum(false);
            }
            else if (isMonthWeekPeriod && anyNoneMonthWeekPeriod)
            {
                // Mixed account kinds take the week-aligned first date but the calendar last date
                // of the month.
                period = new Zeitraum(yearMonth.GetFirstDate(true), yearMonth.GetLastDate());
            }
            else if (isMonthWeekPeriod && !anyNoneMonthWeekPeriod)
            {
                period = yearMonth.GetZeitraum(true);
            }
            else
            {
                period = yearMonth.GetZeitraum(false);
            }

            //Prüfen ob Überstundenbonus ZA hinterlegt ist, dann Zeitraum auf mindestens einwochen setzen
            if (isMonthWeekPeriod && maxDeviation < 7 && timeAccounts.Any(n => n.Formula == ts_DataTimeAccount.eFormula.ab1183_1253_Ueberstunden &&
                                                                                ((OvertimeBonusTimeAccountSettings)tarif.GetTimeAccountTarifSettings(n)).OvertimeBonus == ts_DataPersoParameter.ts_UeberStdZu.ZA_Woche))
            {
                // A direct cast is used, so a tarif setting of another type for an overtime
                // account throws InvalidCastException.
                maxDeviation = 7;
            }

            //Prüfen ob Verlängerung der Arbeitswoche hinterlegt ist, dann Zeitraum um die Anzahl Tage erweitern
            var extensionOfWorkWeekSettingsList = timeAccounts.Where(a => a.Formula == ts_DataTimeAccount.eFormula.ab1190_1245_Verlaengerung_Arbeitswoche).Select(a => a.GetTimeAccountTarifSettings<ExtensionOfWorkWeekSettings>(tarif))
                                                               .Where(s => s != null).ToList();
            // The empty case is handled separately because Max throws on an empty sequence.
            int extensionOfWorkWeekDayMax = extensionOfWorkWeekSettingsList.Count == 0 ? 0 : extensionOfWorkWeekSettingsList.Max(n => n.GetNumberOfDays());

            maxDeviation = Math.Max(maxDeviation, extensionOfWorkWeekDayMax);
            // The work-week extension raises both ends. With week overtime (7), a three-day
            // extension and a Gesamtsoll account, the result is maxDeviation 7 and minDeviation 3.
            minDeviation = Math.Max(minDeviation, extensionOfWorkWeekDayMax);

            //Wird eine der TimeAcount verwendet, welche eine Abweichung um einen Tag rechtfertigen?
            if (timeAccounts.Any(t => t.Formula == ts_DataTimeAccount.eFormula.ab172_1220_Gesamtsoll || t.Formula == ts_DataTimeAccount.eFormula.ab212_1227_Arbeitstage || t.Formula == ts_DataTimeAccount.eFormula.ab212_1249_Ist_Arbeitstage))
            {
                // These day-count accounts need at least one day after the period end.
                minDeviation = Math.Max(minDeviation, 1);
            }

            if (showFreeDays)
            {
                visiblePeriod = yearMonth.GetZeitraum(false);
            }
            else
            {
                visiblePeriod = period;
            }

            //Kalkuliere den effektiven Zeitraum anhand der Abweichung
            period = new Zeitraum(period.Start.AddDays(maxDeviation * -1), period.End.AddDays(minDeviation));
            // With no special accounts, the defaults 2 and 0 move the start two days before the
            // base start and leave the end alone. Formula periods are then merged in, using the
            // month as base.
            period = ExpandPeriod(timeAccounts, yearMonth, default, period);
            return period;
        }

        /// <summary>
        /// Combines expandetPeriod through Expand with the period each work-time-in-period or
        /// balanced-credit formula needs. Accounts whose Settings are not of the matching type are
        /// ignored.
        /// </summary>
        private static Zeitraum ExpandPeriod(IList<ts_DataTimeAccount> timeAccounts, YearMonth? yearMonth, Zeitraum orOriginalPeriod, Zeitraum expandetPeriod)
        {
            foreach (ts_DataTimeAccount ta in timeAccounts.Where(ta => ta.Formula == ts_DataTimeAccount.eFormula.ab162_3033_Zuschl_Arb_Zeiten && ta.Settings is WorkTimeInPeriodSettings))
            {
                // With a month, the base is that month in the account's own layout (week-aligned
                // or calendar). Without one, orOriginalPeriod is used.
                var newPeriod = WorktimeInPeriodReportFormula.GetPeriod((yearMonth.HasValue ? yearMonth.GetValueOrDefault().GetZeitraum(ta.IsMonthWeekPeriod) : orOriginalPeriod), ta, true);
                expandetPeriod = expandetPeriod.Expand(newPeriod);
            }

            // This is the same merging as above, for balanced plus/minus hour accounts with their
            // parameter type.
            var plusMinusHoursInPeriodFormulaTimeAccounts = timeAccounts.Where(ta => ta.Formula == ts_DataTimeAccount.eFormula.ab1179_1228_guthaben_saldiert && ta.Settings is PlusMinusHoursInPeriodFormulaParameter);
            foreach (ts_DataTimeAccount ta in plusMinusHoursInPeriodFormulaTimeAccounts)
            {
                var newPeriod = PlusMinusHoursInPeriodFormula.GetPeriod((yearMonth.HasValue ? yearMonth.GetValueOrDefault().GetZeitraum(ta.IsMonthWeekPeriod) : orOriginalPeriod), ta);
                expandetPeriod = expandetPeriod.Expand(newPeriod);
            }

            return expandetPeriod;
        }

        //Erweitere Arbeitszeitende um den offset der Arbeitskaskadenanzahl (entspricht erster Tage der Maximalen Abweichung um bestehnede Pläne einzelesen zu können)
        private Zeitraum ExpandPeriodForWorkTimePeriodBonus(IList<ts_DataContract> contracts, YearMonth yearMonth, Zeitraum period)
        {
            // Nothing changes for an empty month or when no overtime account exists in any layout.
            // Otherwise the start may only move earlier, and the end is kept.
            if (yearMonth.IsEmpty)
            {
                return period;
            }

            // Columns without a TimeAccount are skipped. No overtime column at all means
            // there is nothing to extend.
            if (!AllTimeAccounts.Any(n => n.Formula == ts_DataTimeAccount.eFormula.ab1183_1253_Ueberstunden))
            {
                return period;
            }

            foreach (ts_DataContract contract in contracts)
            {
                // Takes the first overtime column whose tarif bonus is per working cycle. The
                // settings are cast directly, so another settings type throws.
                ts_DataTimeAccount ta = contract.ContractType.Rapport.RapportColumns.Select(n => n.TimeAccount).FirstOrDefault(n => n != null && n.Formula == ts_DataTimeAccount.eFormula.ab1183_1253_Ueberstunden && ((OvertimeBonusTimeAccountSettings)contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(n)).OvertimeBonus == ts_DataPersoParameter.ts_UeberStdZu.ZA_Arbeitszyklus);
                if (ta == null)
                {
                    continue;
                }

                Zeitraum thisPeriod = yearMonth.GetZeitraum(ta.IsMonthWeekPeriod);
                ts_DataContractWorkingTimeModel contractWorkingCycle = contract.GetContractPersoWorkingCycle(thisPeriod.Start);
                ts_DataWorkingTimeModel workingCycle = contractWorkingCycle != null ? contractWorkingCycle.WorkingCycle : null;
                if (workingCycle == null)
                {
                    continue;
                }

                // For a 14-day cycle where GetZyklusOffset returns 6, zyklusOffset is 5 and
                // effectiveLength is 9. In a 31-day period, 9 < 31 and 5 > 0, so the start moves
                // back 5 days.
                var zyklusOffset = WorkingTimeModelTools.GetZyklusOffset(thisPeriod.Start, workingCycle.WorkingTimeModelDays.Count, contractWorkingCycle.Offset) - 1;

                var effectiveLength = workingCycle.WorkingTimeModelDays.Count - zyklusOffset;
                // No move happens when the rest of the cycle covers the whole period or the period
                // starts on the cycle's first day.
                if (effectiveLength >= thisPeriod.NumDays || zyklusOffset <= 0)
                {
                    continue;
                }

                var thisStart = thisPeriod.Start.AddDays(-zyklusOffset);
                // The earliest start across all contracts wins.
                thisStart = thisStart < period.Start ? thisStart : period.Start;
                period = new Zeitraum(thisStart, period.End);
            }

            return period;
        }

        /// <summary>
        /// Returns the periods as objects (YearMonth values or the report's own periods) together
        /// with totalPeriod widened to cover all data needed. Special month periods are not
        /// widened.
        /// </summary>
        private (object[], Zeitraum) GetTotalPeriodAndYearMonthList(Zeitraum totalPeriod)
        {
            if (m_reportPeriod.IsPeriodMonth)
            {
                YearMonth[] periods = m_reportPeriod.PeriodMonth.GetYearMonthList();
                if (!m_reportPeriod.IsSpecialPeriod)
                {
                    foreach (YearMonth yearMonth in periods)
                    {
                        foreach (var group in m_contracts.GroupBy(n => n.ContractType))
                        {
                            // The period is computed per month and contract type, using that
                            // type's accounts, tarif and ShowFreeDays as forceFullMonth.
                            // visiblePeriod is not used here.
                            var period = InitializePeriod(group.Key.Rapport.RapportColumns.Where(n => n.TimeAccount != null).Select(n => n.TimeAccount).ToList(), group.Key.PersoParameter, group.Key.Rapport.ShowFreeDays, yearMonth, out Zeitraum visiblePeriod);
                            // All contracts are passed, not only those of the current group.
                            totalPeriod = totalPeriod.Expand(ExpandPeriodForWorkTimePeriodBonus(Contracts, yearMonth, period));
                        }
                    }
                }
                return (periods.Cast<object>().ToArray(), totalPeriod);
            }

            // Free periods have no month, so the formula periods are based on the total period
            // itself.
            totalPeriod = ExpandPeriod(AllTimeAccounts, default, totalPeriod, totalPeriod);
            return (m_reportPeriod.Periods.Cast<object>().ToArray(), totalPeriod);
        }

        private Dictionary<int, List<DutyDay>> LoadDutyEntries(Zeitraum totalPeriod)
        {
            // Roster types with id 0 or with an entry type rank are loaded. Result lists are keyed
            // by contract id.
            DienstplanFilter dienstplanFilter = new DienstplanFilter(totalPeriod)
            {
                Contracts = m_contracts,
                DienstplanEintragArten = ts_evt.DataCache.GetMasterDataList<ts_DataRosterType_C, ts_DataRosterType>().Where(n => n.DutyRosterTypeId == 0 || n.DutyRosterEntryTypeRank != null).ToList(),
                PreLoad = DienstplanFilter.PreLoading.LoadFirstWachplanTemplate
            };

            ts_DataDutyRoster_C dutyRosters;
            dutyRosters = new ts_DataDutyRoster_C(ts_evt.aktConnection, dienstplanFilter);
            var dutyDays = dutyRosters.GetDutyDays().GroupBy(n => n.ContractId).ToDictionary(n => n.Key, n => n.ToList());

            ts_DataBonusRosterData_C bonuses = new ts_DataBonusRosterData_C(ts_evt.aktConnection, totalPeriod, m_contracts, default);
            int arbeitsplanId = ts_DataRosterType_C.GetArbeitsplan().DutyRosterTypeId;
            // Every work-plan day gets an empty bonus list first, so days without bonus rows end
            // up with an empty list.
            dutyDays.ForEach(n => n.Value.Where(n2 => n2.DutyRoster.DutyRosterTypeId == arbeitsplanId).ForEach(n2 => { n2.BonusList = new List<ts_DataBonusRosterData>(0); }));

            foreach (var bonus in bonuses.GroupBy(n => Tuple.Create(n.ContractId, n.Date)))
            {
                // A contract with bonuses but no duty days still gets an entry.
                if (!dutyDays.TryGetValue(bonus.Key.Item1, out List<DutyDay> contractDutyDays))
                {
                    contractDutyDays = new List<DutyDay>();
                    dutyDays.Add(bonus.Key.Item1, contractDutyDays);
                }

                // A day without a roster counts as roster type 0, so it matches only if the work
                // plan id is 0.
                DutyDay dutyDay = contractDutyDays.FirstOrDefault(n => (n.DutyRoster?.DutyRosterTypeId ?? 0) == arbeitsplanId && n.Date == bonus.Key.Item2);
                if (dutyDay is null)
                {
                    // Without a matching work-plan day, a new day is created from the date, the
                    // first bonus row's contract and all bonuses of that contract and date.
                    contractDutyDays.Add(new DutyDay(Date.FromDateTime(bonus.Key.Item2), bonus.First().Contract, bonus.ToList()));
                }
                else
                {
                    dutyDay.BonusList = bonus.ToList();
                }
            }
            return dutyDays;
        }

        /// <summary>
        /// Loads data only for artistic contracts and returns three nulls when there are none. The
        /// fee map stays null when fees are disabled or no layout column uses a bonus or fee
        /// formula, so callers must handle null.
        /// </summary>
        private (Dictionary<ts_DataPerson, List<CastShift>> artisticData, Dictionary<ts_DataPerson, List<ts_DataPersStatus>> artisticAbsenceData, Dictionary<ts_DataContract, List<IFeeItem>> ArtisticFeeMap) LoadArtisticData(Zeitraum totalPeriod)
        {
            List<ts_DataContract> contracts = m_contracts.Where(c => c.OwnerGroup.IsArtistic).ToList();
            List<ts_DataPerson> persons = contracts.Select(c => c.Person).ToList();

            if (persons.Count == 0)
            {
                return (null, null, null);
            }

            Dictionary<ts_DataContract, List<IFeeItem>> contractFeeMap = null;

            if (!NoArtisticFees)
            {
                if (contracts.Select(n => n.ContractType.Rapport).SelectMany(n => n.RapportColumns).Select(n => n.TimeAccount).Any(n => n != null && n.Formula.EqualsAny(ts_DataTimeAccount.eFormula.ab50_4020_Bonus, ts_DataTimeAccount.eFormula.ab21_2000_Gagen)))
                {
                    // Roles and salary rules are loaded onto the contracts before the fee manager
                    // reads them.
                    ts_DataContract_C.LoadContractRole(contracts);
                    ts_DataContract_C.LoadSalaryRules(contracts);

                    CastFeeManager castFeeManager = new CastFeeManager(totalPeriod, contracts) { RehearsalCalculationMode = RehearsalCalculation.HalfRehearsalEffectiveMatchday, MaturityCostTypeFilter = null };
                    // Union drops duplicate fee items across cast, monthly and production fees,
                    // then groups them per contract.
                    contractFeeMap = castFeeManager.GetCastFees().Union(castFeeManager.GetMonthlyFees(true)).Union(castFeeManager.GetProductionFees()).GroupBy(n => n.Contract).ToDictionary(n => n.Key, n => n.ToList());
                }
            }

            ArtisticManagerSetting artisticManagerSetting = new ArtisticManagerSetting(m_activityDepartmentInformationService, default) { ShowAllCastsInPrimaryContract = true, ShowCanceledActivityCast = true, PreLoadActivityData = ActivityFilter.PreLoading.All };
            // Cast and absence data cover the whole total period for the artistic persons. They
            // include all casts in primary contracts and cancelled activity casts.
            var (artisticData, artisticAbsenceData) = ArtisticDutyRosterManager.LoadArtisticCastAndAbsentData(DatePeriod.GetDatePeriodFromDateTimePeriod(totalPeriod), persons, artisticManagerSetting);

            return (artisticData, artisticAbsenceData, contractFeeMap);
        }

        /// <summary>
        /// When true, LoadArtisticData skips fee loading entirely; the default is false.
        /// </summary>
        public bool NoArtisticFees { get; set; }

        /// <summary>
        /// Month values are read for the months the report touches and keyed by contract id.
        /// </summary>
        private Dictionary<int, List<ts_DataTimeAccountMonthValue>> GetTimeAccountMonthValuesByContract()
        {
            PeriodMonth yearMonths;
            if (m_reportPeriod.IsPeriodMonth && !m_reportPeriod.IsSpecialPeriod)
            {
                yearMonths = m_reportPeriod.PeriodMonth;
            }
            else
            {
                YearMonth yearMonth = new YearMonth(m_reportPeriod.Period.End);
                // Free or special periods end in the month of the end date. If a month-week
                // account exists and the next month's week-aligned period already contains the end
                // date, the range extends one month further.
                if (new YearMonth(yearMonth.Month == 12 ? yearMonth.Year + 1 : yearMonth.Year, yearMonth.Month == 12 ? 1 : yearMonth.Month + 1).GetZeitraum(true).ContainsDate(m_reportPeriod.Period.End) && AllTimeAccounts.Any(a => a.IsMonthWeekPeriod))
                {
                    // December rolls over to January of the following year.
                    yearMonth = yearMonth.Month == 12 ? new YearMonth(yearMonth.Year + 1, 1) : new YearMonth(yearMonth.Year, yearMonth.Month + 1);
                }
                yearMonths = new PeriodMonth(new YearMonth(m_reportPeriod.Period.Start), yearMonth);
            }

            // A contract without month values has no key in the result.
            return new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, m_contracts, yearMonths).GroupBy(n => n.ContractId).ToDictionary(n => n.Key, n => n.ToList());
        }
    }
}
