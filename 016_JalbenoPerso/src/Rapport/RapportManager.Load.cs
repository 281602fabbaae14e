/*
 * Builds one RapportMatrix per period and contract. Duty entries, month values, artistic data and
 * fees are loaded once for the whole span. Each contract's days are then placed into actual and
 * plan arrays indexed from its load period's start, given their casts and absences, and passed
 * with the forwards and fees to the matrix, whose constructor computes every column. The finished
 * list replaces m_rapporte.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportManager
    {
        /// <summary>
        /// Builds the reports: for every month (or period) of the report period and every contract with a report
        /// layout and a department in it, the contract's roster days laid out day by day over the load period (work
        /// plan entries as actual, the highest ranked debit plan as plan), with its casts and absences on artistic
        /// days, its stored month values, the forwards into the month and its fees on the fee accounts.
        /// </summary>
        private void LoadData()
        {
            // Each entry of periods is either a YearMonth or a Zeitraum, given the cast below, and
            // totalPeriod covers them all so that the loads below run once.
            var (periods, totalPeriod) = GetTotalPeriodAndYearMonthList(m_reportPeriod.Period);
            var dutyEntries = LoadDutyEntries(totalPeriod);
            var monthValues = GetTimeAccountMonthValuesByContract();
            var (artisticData, artisticAbsenceData, feeMap) = LoadArtisticData(totalPeriod);
            // Falls back to ArbeitsplanId when no work plan roster type is found; entries of this
            // roster type count as actual days.
            var arbeitsplanId = ts_DataRosterType_C.GetArbeitsplan()?.DutyRosterTypeId ?? ts_DataRosterType_C.ArbeitsplanId;

            var rapporte = new List<RapportMatrix>();
            foreach (var p in periods)
            {
                // For a non-month period yearMonth stays default, and the forwards are taken into
                // the month of that period's start.
                var yearMonth = p is YearMonth ym ? ym : default;
                // The forwards are computed once per period and shared by all contracts.
                var forwards = RapportForwards.GetRepportForwards(m_contracts, RaportLayout, p is YearMonth ? yearMonth : new YearMonth(((Zeitraum)p).Start), true);
                foreach (var contract in m_contracts)
                {
                    var rapport = contract.ContractType?.Rapport;
                    if (rapport == null)
                    {
                        continue;
                    }

                    var columns = rapport.RapportColumns.ToArray();
                    var accounts = columns.Where(n => n.TimeAccount != null).Select(n => n.TimeAccount).Distinct().ToList();
                    // period is the load period and visiblePeriod the days shown; they can differ,
                    // so every day index below counts from period.Start.
                    Zeitraum visiblePeriod;
                    Zeitraum period;
                    if (p is YearMonth)
                    {
                        period = InitializePeriod(accounts, contract.ContractType.PersoParameter, rapport.ShowFreeDays, yearMonth, out visiblePeriod);
                        period = ExpandPeriodForWorkTimePeriodBonus(new[] { contract }, yearMonth, period);
                    }
                    else
                    {
                        visiblePeriod = (Zeitraum)p;
                        period = ExpandPeriod(accounts, null, visiblePeriod, visiblePeriod);
                    }

                    var contractDepartment = contract.GetContractDepartment(visiblePeriod);
                    // A contract with no department in the visible period gets no report.
                    if (contractDepartment == null)
                    {
                        continue;
                    }

                    var entries = new IDataDienstplanEintrag[period.NumDays];
                    var planEntries = new IDataDienstplanEintrag[period.NumDays];
                    if (dutyEntries.TryGetValue(contract.ContractId, out var days))
                    {
                        foreach (var day in days)
                        {
                            // Days outside the load period are skipped; for example, a day one day
                            // before period.Start gives index -1.
                            var index = (day.Date.Date - period.Start.Date).Days;
                            if (index < 0 || index >= entries.Length)
                            {
                                continue;
                            }

                            // A day without a roster counts as work plan, and a later actual entry
                            // for the same date overwrites an earlier one. Among plan entries the
                            // highest rank wins; a missing rank counts as int.MinValue, so an
                            // unranked entry never replaces one already placed, and on equal ranks
                            // the first stays.
                            if ((day.DutyRoster?.DutyRosterTypeId ?? arbeitsplanId) == arbeitsplanId)
                            {
                                entries[index] = day;
                            }
                            else if (planEntries[index] == null || (day.DutyRosterTypes?.DutyRosterEntryTypeRank ?? int.MinValue) > (planEntries[index].DutyRosterTypes?.DutyRosterEntryTypeRank ?? int.MinValue))
                            {
                                planEntries[index] = day;
                            }
                        }
                    }

                    // Runs after the roster loop so that casts and absences attach to the day
                    // entries already placed.
                    AddArtisticData(contract, period, entries, artisticData, artisticAbsenceData);

                    IDictionary<ts_DataTimeAccount, List<IFeeItem>> fees = null;
                    if (feeMap != null && feeMap.TryGetValue(contract, out var feeItems))
                    {
                        // Only accounts with the fee or bonus formula get fees, and each of them
                        // shares the contract's same fee list.
                        fees = accounts.Where(n => n.Formula == ts_DataTimeAccount.eFormula.ab21_2000_Gagen || n.Formula == ts_DataTimeAccount.eFormula.ab50_4020_Bonus)
                            .ToDictionary(n => n, n => feeItems);
                    }

                    // values stays null when the contract has no stored month values.
                    monthValues.TryGetValue(contract.ContractId, out var values);
                    rapporte.Add(new RapportMatrix(period, visiblePeriod, yearMonth, contract, contractDepartment, columns, entries, planEntries, values, forwards,
                        m_rapPrintsettings, fees, m_formulaInformationRepository, m_shiftService, m_activityDepartmentInformationService));
                }
            }

            m_rapporte = rapporte;
        }

        /// <summary>The casts and absences of an artistic contract's person on its days; a day with either but no roster entry gets one.</summary>
        private static void AddArtisticData(ts_DataContract contract, Zeitraum period, IDataDienstplanEintrag[] entries,
            Dictionary<ts_DataPerson, List<CastShift>> artisticData, Dictionary<ts_DataPerson, List<ts_DataPersStatus>> artisticAbsenceData)
        {
            // Nothing changes without cast data or for a contract whose owner group is not
            // artistic.
            if (artisticData == null || !contract.OwnerGroup.IsArtistic)
            {
                return;
            }

            artisticData.TryGetValue(contract.Person, out var castShifts);
            List<ts_DataPersStatus> absences = null;
            artisticAbsenceData?.TryGetValue(contract.Person, out absences);
            for (var index = 0; index < entries.Length; index++)
            {
                var date = period.Start.Date.AddDays(index);
                // Casts match on their start date; an absence covers the day when the day lies
                // between its start and end date inclusive.
                var casts = castShifts?.Where(n => n.Start?.Date == date).ToList() ?? new List<CastShift>();
                var absent = absences?.Where(n => n.StartDate <= date && date <= n.EndDate).Select(n => (AbsentWorkShift)new PersStatusWorkShift(n, Date.FromDateTime(date))).ToList() ?? new List<AbsentWorkShift>();
                if (casts.Count == 0 && absent.Count == 0 && entries[index] == null)
                {
                    continue;
                }

                // A DutyDay already in the slot keeps its data, and its cast and absence lists are
                // replaced. Otherwise a new work plan DutyDay takes the slot.
                var day = entries[index] as DutyDay ?? new DutyDay(Date.FromDateTime(date), ts_DataRosterType_C.GetArbeitsplan(), contract);
                day.CastShift = casts;
                day.ArtisticAbsentWorkShift = absent;
                entries[index] = day;
            }
        }
    }
}
