/*
 * Produces per-week duty roster warnings for an artistic contract. One check flags a week with no
 * regular free day, and another flags a week in which all seven days count as working days. Either
 * check can report a registered compensation day for that week instead. Compensation absences for
 * every person of the roster manager are loaded once, across the seasons overlapping its period,
 * and kept per person for later lookups. A separate cache holds warnings per contract department
 * and week, and RemoveCacheEntries drops the entries of changed contracts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class ArtisticDutyRosterValidator : IDutyRosterValidator
    {
        /// <summary>
        /// Validation rules grouped by perso parameter; the constructor creates the dictionary
        /// empty and ValidationsDictionary exposes it.
        /// </summary>
        private Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>> m_validationsDictionary;

        private readonly IDutyRosterManager m_dutyRosterManager;

        /// <summary>
        /// Compensation absences keyed by person id; null until the first GetCompensation call
        /// fills it, and empty when there are no free-day accounts or no seasons.
        /// </summary>
        private Dictionary<int, List<ts_DataPersStatus>> m_compensationDic;
        public ArtisticDutyRosterValidator(IDutyRosterManager dutyRosterManager)
        {
            m_dutyRosterManager = dutyRosterManager;
            m_validationsDictionary = new Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>>();
        }

        /// <summary>
        /// A day counts as free only when its entry exists and contains the FreieTage formula. If
        /// no day of the week does, a registered compensation replaces the plain warning; otherwise
        /// the no-free-day warning is added. If a free day exists, a compensation on that week is
        /// reported as unnecessary.
        /// </summary>
        private void GetNoFreeDayWarning(ts_DataContractDepartment persoContract, YearWeek week, IDutyRosterRow data, List<IDutyRosterEntryWarning> warnings, bool showCompensatedWeeks)
        {
            //Prüfen ob innerhalb der Kalenderwoche ein regulärer freier Tag existiert 
            //Ist dies nicht der Fall -> Warnung!
            if (week.Period.Days.Select(n => data[n])
                .Count(n => n != null && n.ContainsFormula(ts_DataTimeAccount.eFormula.FreieTage, false)) == 0)
            {
                if (showCompensatedWeeks && GetCompensatedWeekWarnings(persoContract, week, false, warnings))
                {
                    return;
                }
                warnings.Add(new DutyRosterEntryWarning(Properties.Resources.ArtisticDutyRosterManager_GetWarnings_NoFreeDay, 10, null));
            }
            else
            {
                if(showCompensatedWeeks)
                {
                    GetCompensatedWeekWarnings(persoContract, week, true, warnings);
                }
            }
        }

        /// <summary>
        /// Any assigned cast shift makes the day a working day, and a full-day absence (absence
        /// type with neither start nor end) makes it free. Otherwise the day counts only if
        /// possible cast shifts exist. Example: no cast shifts, an all-day absence and some
        /// possible shifts gives false.
        /// </summary>
        private static bool CountAsWorkingDay(DutyDay dd)
        {
            if (dd == null)
            {
                return false;
            }
            if (dd.GetCastShifts().Count > 0)
            {
                return true;
            }
            if (dd.ArtisticAbsentWorkShift != null && dd.ArtisticAbsentWorkShift.Any(n => n.IsAbsenceType && !(n.Start.HasValue || n.End.HasValue)))
            {
                return false;
            }
            return dd.GetPossibleCastShifts().Count > 0;
        }

        private void GetFullWeekWarning(ts_DataContractDepartment persoContract, YearWeek week, IDutyRosterRow data, List<IDutyRosterEntryWarning> warnings, bool showCompensatedWeeks)
        {
            // Seven means every day of the week counted, so one day with no entry or with a
            // full-day absence is enough to skip the warning.
            if (week.Period.Days.Select(n => data[n]).Count(CountAsWorkingDay) == 7)
            {
                if(showCompensatedWeeks && GetCompensatedWeekWarnings(persoContract, week, false, warnings))
                {
                    return;
                }
                warnings.Add(new DutyRosterEntryWarning(Properties.Resources.ArtisticDutyRosterManager_GetWarnings_NoFreeDayPossible,
                    10, System.Drawing.Color.OrangeRed));
            }
            else
            {
                if(showCompensatedWeeks)
                {
                    GetCompensatedWeekWarnings(persoContract, week, true, warnings);
                }
            }
        }

        /// <summary>
        /// Returns true when the week has a compensation, after adding either a yellow note that
        /// the week needs none or a green note with the compensation date. Otherwise it returns
        /// false and adds nothing.
        /// </summary>
        private bool GetCompensatedWeekWarnings(ts_DataContractDepartment persoContract, YearWeek week, bool noCompensationRequired, List<IDutyRosterEntryWarning> warnings)
        {
            ts_DataPersStatus cw = GetCompensation(persoContract, week);
            if(cw != null)
            {
                if (noCompensationRequired)
                {
                    warnings.Add(new DutyRosterEntryWarning($"Die Woche {week.Week} ist als Ausgleichstag für den {cw.StartDate:d} angegeben, die Woche erfordert aber keinen Ausgleichstag!",
                    10, System.Drawing.Color.Yellow));
                }
                else
                {
                    warnings.Add(new DutyRosterEntryWarning($"Der Ausgleichstag für die Woche {week.Week} ist am {cw.StartDate:d}",
                    10, System.Drawing.Color.ForestGreen));
                }
                return true;
            }
            return false;
        }

        [CanBeNull]
        private ts_DataPersStatus GetCompensation(ts_DataContractDepartment persoContract, YearWeek week)
        {

            //load compensation days for current period
            if (m_compensationDic == null)
            {
                // Ids of every time account that uses the FreieTage formula; only absences booked
                // on these accounts are taken as compensations.
                var freeAccounts = ts_evt.BasicCache.GetTimeAccountsByFormula(ts_DataTimeAccount.eFormula.FreieTage).Select(n => n.TimeAccountId).ToHashSet();
                if (freeAccounts.Count == 0)
                {
                    // With no free-day accounts the dictionary stays empty, so every lookup below
                    // yields null and loading is not tried again.
                    m_compensationDic = new Dictionary<int, List<ts_DataPersStatus>>();
                }
                else
                {
                    var seasons = ts_DataSeason_C.GetOverlappingSeasons(m_dutyRosterManager.Period).OrderBy(n => n.Start).ToList();
                    if (seasons.Count == 0)
                    {
                        m_compensationDic = new Dictionary<int, List<ts_DataPersStatus>>();
                        return null;
                    }

                    // Runs from the start of the earliest-starting season to the end of the season
                    // that starts last, so it can reach beyond the roster period.
                    var period = new Zeitraum(seasons.First().Period.Start, seasons.Last().Period.End);

                    var tsdaz = ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>().Where(n => freeAccounts.Contains(n.TimeAccountId));

                    // Absences of all roster persons in that period, kept only when they are on
                    // free-day accounts and flagged as compensation, then grouped by person id.
                    m_compensationDic = ArtisticDutyRosterManager.GetAbsentData(period.GetDatePeriodFromDateTimePeriod(), m_dutyRosterManager.Personen, false, tsdaz, null)
                        .Where(a => freeAccounts.Contains(a.StatusTyp.TimeAccountId) && a.IsCompensation)
                        .GroupBy(s => s.PersonId, g => g).Select(e => new KeyValuePair<int, List<ts_DataPersStatus>>(e.Key, e.ToList()))
                        .ToDictionary(n => n.Key, n => n.Value);
                }
            }

            if (m_compensationDic.TryGetValue(persoContract.Contract.PersonId, out var comps))
            {
                // If several compensations point to the requested week, only the first one is
                // returned.
                return comps.FirstOrDefault(n => n.CompensationWeek.HasValue && n.CompensationWeek.Value == week);
            }
            return null;
        }

        /// <summary>
        /// Warning lists per contract department and week; RemoveCacheEntries removes entries from
        /// it.
        /// </summary>
        private readonly Dictionary<ts_DataContractDepartment, Dictionary<YearWeek, List<IDutyRosterEntryWarning>>> m_warningsCache = new Dictionary<ts_DataContractDepartment, Dictionary<YearWeek, List<IDutyRosterEntryWarning>>>();

        public Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>> ValidationsDictionary => m_validationsDictionary;

        public void RemoveCacheEntries(IEnumerable<ts_DataContract> contracts)
        {
            // Each contract expands into its ContracralviVia entries, which are the keys of
            // m_warningsCache; null entries are skipped.
            foreach (var contract in contracts.SelectMany(n => n.ContracralviVia))
            {
                if (contract == null)
                {
                    continue;
                }
                if (m_warningsCache.ContainsKey(contract))
                {
                    m_warningsCache.Remove(contract);
                }
            }
        }

    }
}
