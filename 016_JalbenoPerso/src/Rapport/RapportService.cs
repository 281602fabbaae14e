/*
 * Computes one report-column value per contract for the Period, Department, ContractEntries and
 * ShiftEntryType set on the properties; these must be assigned before CalculateOutputValues is
 * called. For each contract it needs planned day entries alongside the actual ones. These are the
 * given entries when ShiftEntryType is the GetSollplan type, or else the latest debit entries read
 * from the duty roster. Both go to RapportMatrix.GetRapportFormel, whose bonus sum is scaled and
 * rounded. Forward balances come from one RapportForwards object that is loaded on first use and
 * shared by all contracts.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportService : IRapportService
    {
        private readonly IShiftService m_shiftService;
        private readonly IFormulaInformationRepository m_formulaInformationRepository;

        /// <summary>
        /// Filled on the first GetRapportForwards call and reused for every later contract and
        /// settings object on this instance.
        /// </summary>
        private IRapportForwards m_rapportForwards;
        private readonly DataClasses.Dispo.IActivityDepartmentInformationService m_activityDepartmentInformationService;

        public RapportService(IFormulaInformationRepository formulaInformationRepository, IShiftService shiftService, DataClasses.Dispo.IActivityDepartmentInformationService activityDepartmentInformationService)
        {
            m_formulaInformationRepository = formulaInformationRepository;
            m_shiftService = shiftService;
            m_activityDepartmentInformationService = activityDepartmentInformationService;
        }
        public Zeitraum Period { get; set; }
        public ts_DataDepartment Department { get; set; }
        /// <summary>
        /// Actual day entries per contract. Its keys also decide which contracts get a value and
        /// which contracts RapportForwards loads.
        /// </summary>
        public IDictionary<ts_DataContract, DutyDay[]> ContractEntries { get; set; }
        public ts_DataRosterType ShiftEntryType { get; set; } 

        /// <summary>
        /// Returns a map from ContractId to value. If two contracts share a ContractId, only the
        /// first one enumerated is computed; later ones are skipped at the ContainsKey check.
        /// </summary>
        public IDictionary<int, double> CalculateOutputValues(IFormulaOutputSettings settings)
        {
            Dictionary<int, double> valueDictionary = new Dictionary<int, double>();
            IDictionary<ts_DataContract, DutyDay[]> plannentryDictionary = new Dictionary<ts_DataContract, DutyDay[]>(ContractEntries.Keys.Count);
            if (ShiftEntryType != ts_DataRosterType_C.GetSollplan())
            {
                // Reads roster entries for every contract in ContractEntries over Period, limited
                // to roster entry types that have a DutyRosterEntryTypeRank.
                var filter = new DienstplanFilter(Period)
                    {
                        Contracts = ContractEntries.Keys, 
                        DienstplanEintragArten = ts_evt.DataCache.GetMasterDataList<ts_DataRosterType_C, ts_DataRosterType>()
                            .Where(n => n.DutyRosterEntryTypeRank.HasValue)
                            .ToList()
                    };
                // Groups the latest debit entries per contract so each contract's planned days can
                // be looked up once below.
                var debitDictionary = ts_DataDutyRoster_C.GetLatestDebit(new ts_DataDutyRoster_C(ts_evt.aktConnection, filter, null))
                    .GroupBy(v => v.Contract).ToDictionary(n => n.Key);
                foreach (ts_DataContract contract in ContractEntries.Keys)
                {
                    // A contract with no debit entries leaves clockEntries null, which
                    // GetShiftPeriodArray turns into an array of empty days.
                    debitDictionary.TryGetValue(contract, out IGrouping<ts_DataContract, DutyDay> clockEntries);

                    plannentryDictionary.Add(contract, GetShiftPeriodArray(clockEntries, Period));
                }
            }
            else
            {
                // When the requested type is itself the GetSollplan type, the given entries serve
                // as both actual and planned input.
                plannentryDictionary = ContractEntries;
            }

            foreach (var entry in ContractEntries)
            {
                if (valueDictionary.ContainsKey(entry.Key.ContractId))
                {
                    continue;
                }
                valueDictionary.Add(entry.Key.ContractId, CalculateContractValues(entry.Key, entry.Value, plannentryDictionary[entry.Key], settings));
            }

            return valueDictionary;
        }

        /// <summary>
        /// Builds a RapportMatrix for one contract and takes its bonus sum. The sum is divided by
        /// 60 when IsMinute is set, multiplied by Factor, rounded to two places away from zero,
        /// then the forward value is added. Example: a sum of 90 with IsMinute and Factor 1.5 gives
        /// 90 / 60 * 1.5 = 2.25; with a forward of 4 the result is 6.25.
        /// </summary>
        private double CalculateContractValues(ts_DataContract contract, IDataDienstplanEintrag[] actualContractEntries, IDataDienstplanEintrag[] plannedContractEntries, IFormulaOutputSettings formulaOutputSettings)
        {
            var period = Period;
            // The department is resolved at the original period start, before the period is
            // narrowed below.
            var contractDepartment = contract.GetContractDepartment(Date.FromDateTime(period.Start));
            // When the contract has fewer day entries than the period has days, the period used is
            // shrunk to run from the earliest to the latest entry date.
            if (actualContractEntries.Length < period.NumDays)
            {
                var entries = actualContractEntries.OrderBy(n => n.Date);
                period.Start = entries.First().Date;
                period.End = entries.Last().Date;
            }
            // Reads the forward for InAccount, or for TimeAccount when no InAccount is set. The
            // same value is passed as the forward sum, as the only element of the forwards array,
            // and is added to the final result.
            var forwardBonusMinutenSum = GetForwardBonusSum(formulaOutputSettings, formulaOutputSettings.InAccount == null ? formulaOutputSettings.TimeAccount : formulaOutputSettings.InAccount, contractDepartment);
            var rapportForwards = GetRapportForwards(formulaOutputSettings);
            var forwards = new[] { forwardBonusMinutenSum };
            var transferToTimeAccountValue = formulaOutputSettings.TimeAccount;
            var forwardkeys = GetForwardKeys(formulaOutputSettings);
            var zeitRapport = RapportMatrix.GetRapportFormel(
                period,
                period,
                contract,
                contractDepartment,
                period,
                actualContractEntries,
                plannedContractEntries,
                new[] { formulaOutputSettings }, forwardBonusMinutenSum, rapportForwards, forwards, transferToTimeAccountValue, 0, forwardkeys,
                m_formulaInformationRepository, m_shiftService, m_activityDepartmentInformationService, null);
            // ComputeZulagen runs on the matrix before its sum is read; the dictionary handed in
            // is new and not used afterwards.
            var zulagendictionary = new Dictionary<string, object>();
            zeitRapport.ComputeZulagen(zulagendictionary);
            return System.Math.Round((formulaOutputSettings.IsMinute ? (zeitRapport.GetZulageSum().Value / 60) : zeitRapport.GetZulageSum().Value) *
                                                         formulaOutputSettings.Factor, 2, System.MidpointRounding.AwayFromZero) + forwardBonusMinutenSum;
        }

        private double[] GetForwards(IFormulaOutputSettings formulaOutputSettings, ts_DataContractDepartment contract)
        {
            var forwards = new List<double>() { GetForwardBonusSum(formulaOutputSettings, formulaOutputSettings.TimeAccount, contract) };
            return forwards.ToArray();
        }

        [CanBeNull]
        private Dictionary<string, int> GetForwardKeys(IFormulaOutputSettings settings)
        {
            var forwardKeys = new Dictionary<string, int>();
            if (settings.FormulaSettingsObject is ExtraTimeByRulesReportColumnSettings extraTimeByRulesReportColumnSettings && extraTimeByRulesReportColumnSettings.Code != null)
            {
                forwardKeys.Add(extraTimeByRulesReportColumnSettings.Code, 0);
            }

            return forwardKeys;
        }

        /// <summary>
        /// Loads forwards for all contracts in ContractEntries for the month of Period.Start. The
        /// settings given on the first call decide what is loaded, and later calls return that
        /// cached object.
        /// </summary>
        private IRapportForwards GetRapportForwards(IFormulaOutputSettings parameter)
        {
            return m_rapportForwards ?? (m_rapportForwards = RapportForwards.GetRapportForwards(ContractEntries.Keys.ToList(), parameter, new YearMonth(Period.Start), true));
        }

        /// <summary>
        /// Forward value of the given time account for the contract department, read from the
        /// shared forwards object.
        /// </summary>
        private double GetForwardBonusSum(IFormulaOutputSettings rapport, ts_DataTimeAccount zeitkonto, ts_DataContractDepartment contract)
        {
            var forward = GetRapportForwards(rapport).GetForward(contract, zeitkonto);
            return forward;
        }

        /// <summary>
        /// Puts each entry in the slot for its day offset from the period start, so the array has
        /// one element per day and null for days without an entry. Example: for a period starting
        /// on the 1st, an entry dated the 3rd lands at index 2. Entries whose offset reaches
        /// NumDays or more are dropped.
        /// </summary>
        private static DutyDay[] GetShiftPeriodArray([CanBeNull] IEnumerable<DutyDay> contractEntries, Zeitraum period)
        {
            var result = new DutyDay[period.NumDays];
            if (contractEntries == null)
            {
                return result;
            }
            foreach (var clockEntry in contractEntries)
            {
                var index = (int)(clockEntry.Date.Date - period.Start.Date).TotalDays;
                if (result.Length > index)
                {
                    result[index] = clockEntry;
                }
            }

            return result;
        }
    }
}
