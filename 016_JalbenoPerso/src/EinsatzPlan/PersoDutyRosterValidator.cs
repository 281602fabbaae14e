/*
 * Checks duty roster entries against the rules attached to each contract's perso parameter and
 * against rest-time and 24-hour working-time limits. The constructor registers the available rule
 * objects by Id. ValidationsDictionary then builds, on first access, a per-parameter list of
 * cloned and configured rules from the manager's contracts. The rest checks fetch neighbouring
 * days from the manager and add warnings to the caller's list, while CheckWorkingTime reports the
 * first 24-hour window over the limit. A warnings cache keyed by duty day can be cleared per
 * contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Properties;
using Jalbeno.DataClasses.Dispo;
using System.Data;
using Jalbeno.Framework.Extensions;
using System.Data.SqlClient;


namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
	/// Validates duty roster
	/// </summary>
	public partial class PersoDutyRosterValidator : IDutyRosterValidator
	{
		/// <summary>
		/// Registered rule prototypes keyed by Id; they are cloned per parameter rather than
		/// initialized directly.
		/// </summary>
		private readonly Dictionary<string, IDutyRosterEntryValidationRule> m_dutyRosterEntryValidationRuleDict;

        private Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>> m_validationsDictionary;

		private readonly IDutyRosterManager m_dutyRosterManager;

		private readonly Dictionary<DutyDay, List<IDutyRosterEntryWarning>> m_warningsCache = new Dictionary<DutyDay, List<IDutyRosterEntryWarning>>();

        public PersoDutyRosterValidator(IDutyRosterManager dutyRosterManager, IEnumerable<IDutyRosterEntryValidationRule> validators)
		{
			m_dutyRosterManager = dutyRosterManager;
			// Rules sharing an Id keep only the first one, so duplicates do not make ToDictionary
			// throw.
			m_dutyRosterEntryValidationRuleDict =
                validators.GroupBy(n => n.Id).ToDictionary(n => n.Key, n => n.First());
		}

        public Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>> ValidationsDictionary
		{
			get
			{
				// Built on first read from the manager's contracts; later reads reuse the stored
				// dictionary.
				if(m_validationsDictionary == null)
					InitializeValidatingLookup(m_dutyRosterManager.ContracralviVia);
				return m_validationsDictionary;
			}
		}

		private void InitializeValidatingLookup(
			IEnumerable<DutyRosterContractRow> contracts)
		{
			                m_validationsDictionary =
                new Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>>();
			// Distinct collapses contracts sharing a parameter, so each parameter's rules are
			// built once. Parameters without policies get no entry at all, while those whose
			// policy ids match no registered rule get an empty list.
			foreach(var contract in contracts.Select(c => c.ContractPerso.Contract.ContractType.PersoParameter).Distinct())
			{
				var policies = contract.PolicySettings;
				if(policies.Policies == null || policies.Policies.Count == 0) continue;
				                var validatingRuleEntries = new List<IDutyRosterEntryValidationRule>();

				foreach(var policy in policies.Policies)
				{
					IDutyRosterEntryValidationRule validatingRuleEntry;

					if(m_dutyRosterEntryValidationRuleDict.TryGetValue(policy.ValidationRuleId, out validatingRuleEntry))
					{
						// Initialize the rule with the configuration
						IDutyRosterEntryValidationRuleConfiguration configuration = null;
						// Configuration stays null when the rule has no configuration type or the
						// policy stores no XML; when deserialization yields null, the rule's new
						// configuration for this parameter is used instead.
						if(validatingRuleEntry.ConfigurationType != null && policy.ValidationRuleConfiguration != null)
							configuration = (IDutyRosterEntryValidationRuleConfiguration)ts_Serialization.DeserializeFromXmlString(validatingRuleEntry.ConfigurationType, policy.ValidationRuleConfiguration)
								?? validatingRuleEntry.GetNewConfigurationData(contract);

						// Cloning gives each parameter its own rule instance, so initializing it
						// with this configuration leaves the registered prototype and other
						// parameters' rules untouched.
						var validatingRule = validatingRuleEntry.CloneRule();
						validatingRule.Initialize(m_dutyRosterManager, configuration);

						validatingRuleEntries.Add(validatingRule);
					}
				}

                m_validationsDictionary.Add(contract, validatingRuleEntries);
			}
		}


		/// <summary>
		/// Prüft die Einträge des Dienstplans auf Nachtzeitruhezeiten
		/// </summary>
		/// <param name="eintrag">Der zu prüfende Tag</param>
		/// <param name="errorLog">Die Error-List</param>
        public void CheckNightSleepTime(DutyDay eintrag, IList<IDutyRosterEntryWarning> errorLog)
		{
            // Rest is checked across yesterday to today and today to tomorrow; if a neighbouring
            // day, or today itself, carries the MSONTHeiligabend formula and a minimum free time
            // is set, the free-time rule is also checked across that day, for example from the day
            // before yesterday to today.
            ts_DataPersoParameter persoParameter = eintrag.Contract.ContractType.PersoParameter;

			// Dienstende-Ruhezeit von Gestern, hinten beginnend
            IDataDienstplanEintrag eintragGestern =
                m_dutyRosterManager.GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(-1));
			if(eintragGestern != null)
			{
                CheckNightSleepTime(eintragGestern, eintrag, errorLog, true);

				// Auch die Ruhezeit am Wochenende muss geprüft werden
                if (persoParameter.MinimumFreeTimeMinutes > 0 && eintragGestern.ContainsFormula(ts_DataTimeAccount.eFormula.MSONTHeiligabend, true))
				{
                    IDataDienstplanEintrag eintragVorgestern =
                        m_dutyRosterManager.GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(-2));
                    // The day before yesterday may be missing; CheckNightSleepAndFreeTime returns
                    // early on null.
                    CheckNightSleepAndFreeTime(eintragVorgestern, eintrag, errorLog, true);
				}
			}

			// Dienstbeginn-Ruhezeit von Morgen, vorne fangend
            IDataDienstplanEintrag eintragMorgen =
                m_dutyRosterManager.GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(1));
            if (eintragMorgen != null)
            {
                CheckNightSleepTime(eintrag, eintragMorgen, errorLog, false);

				// Auch die Ruhezeit am Wochenende muss geprüft werden
                if (persoParameter.MinimumFreeTimeMinutes > 0 && eintragMorgen.ContainsFormula(ts_DataTimeAccount.eFormula.MSONTHeiligabend, true))
				{
                    IDataDienstplanEintrag eintragUebermorgen =
                        m_dutyRosterManager.GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(2));
                    CheckNightSleepAndFreeTime(eintrag, eintragUebermorgen, errorLog, false);
				}
			}

            // Wochenende muss ebenfalls nochmal separat geprüft werden
            if (persoParameter.MinimumFreeTimeMinutes > 0 && eintrag.ContainsFormula(ts_DataTimeAccount.eFormula.MSONTHeiligabend, true)
                && eintragGestern != null && eintragMorgen != null)
            {
                CheckNightSleepAndFreeTime(eintragGestern, eintragMorgen, errorLog, true);
            }
		}

		/// <summary>
		/// Prüft die Einträge des Dienstplans auf Arbeitszeit pro 24-Stunden-Slot 
		/// </summary>
		/// <param name="shifts">Die zu prüfende Dienstplan-Zeiten</param>
		/// <param name="maxWorkingMinutes">Die maximale Arbeitszeit in Minuten pro 24 Stunden</param>
		/// <param name="eintrag">Der zu prüfende Tag</param>
		/// <param name="warning">Die Warnung, wenn die maximale Arbeitszeit überschritten wird</param>
		/// <returns>False, wenn die maximale Arbeitszeit in einem 24h-Zeitraum überschritten wird</returns>
		public static bool CheckWorkingTime(IList<ts_DataDutyRoster.WorkTimeBlock> shifts, int maxWorkingMinutes, IDataDienstplanEintrag eintrag, out IDutyRosterEntryWarning warning)
		{
			// Forward pass: each shift opens a 24-hour window from its start, and later shifts are
			// added until one starts at or after the window end, which relies on shifts being
			// ordered by start. Example with a 600-minute limit: 06:00 to 14:00 and 20:00 to
			// 04:00, each with 480 paid minutes, give 960 in the window 06:00 to 06:00 and return
			// false.
			for(int y=0; y <= shifts.Count-1; y++)
			{
				Zeitraum h24HourPeriod = new Zeitraum(shifts[y].Start, shifts[y].Start.AddHours(24));
				int minutesIn24HourPeriod = shifts[y].PaidWorkTime;
				// A later shift crossing the window end contributes only its overlapping minutes,
				// not its paid time.
				for(int h=y + 1; h < shifts.Count; h++)
				{
					// 24h erreicht?
					if(shifts[h].Start >= h24HourPeriod.End) break;

					// In der 24h-Spanne voll drin, volle Länge dazuzählen
					if(shifts[h].End <= h24HourPeriod.End)
						minutesIn24HourPeriod += shifts[h].PaidWorkTime;
					else
					{
						// In der 24h-Spanne nur teilweise vorhanden, nur die Stunden dazuzählen, die noch im Zeitraum liegen
						minutesIn24HourPeriod += shifts[h].Period.OverlapsMinutesWith(h24HourPeriod);
					}
				}
				if(AddError(maxWorkingMinutes, eintrag, minutesIn24HourPeriod, h24HourPeriod, out warning))
				{
					return false;
				}
			}

			// Sonderlocke: Auch den Dienstplan hinten nacheinander auf Ruhezeitverletzungen prüfen
			for(int y=shifts.Count-1; y > 0; y--)
			{
				// Backward pass: windows end at each shift's end and reach 24 hours back. It stops
				// at y > 0 because the first shift has no earlier neighbour, and a shift starting
				// exactly at the window start is counted by overlap.
				Zeitraum h24HourPeriod = new Zeitraum(shifts[y].End.AddHours(-24), shifts[y].End);
				int minutesIn24HourPeriod = shifts[y].PaidWorkTime;
				for(int h=y - 1; h >= 0; h--)
				{
					// 24h erreicht?
					if(shifts[h].End <= h24HourPeriod.Start) break;

					// In der 24h-Spanne voll drin, volle Länge dazuzählen
					if(shifts[h].Start > h24HourPeriod.Start)
						minutesIn24HourPeriod += shifts[h].PaidWorkTime;
					else
					{
						// In der 24h-Spanne nur teilweise vorhanden, nur die Stunden dazuzählen, die noch im Zeitraum liegen
						minutesIn24HourPeriod += shifts[h].Period.OverlapsMinutesWith(h24HourPeriod);
					}
				}
				if(AddError(maxWorkingMinutes, eintrag, minutesIn24HourPeriod, h24HourPeriod, out warning))
				{
					return false;
				}
			}
			// Reached when no window exceeded the limit, or every exceeding window lay outside
			// this entry's overall period.
			warning = null;
			return true;
		}

        /// <summary>
        /// A sum equal to the limit passes. An exceeding window is only reported when it overlaps
        /// the entry's overall period, which falls back to ts_DateTime.BaseDatePeriod when the
        /// entry has none, so excesses touching only neighbouring days are not reported here.
        /// </summary>
        private static bool AddError(int maxWorkingMinutes, IDataDienstplanEintrag eintrag, int minutesIn24HourPeriod, Zeitraum h24HourPeriod, out IDutyRosterEntryWarning warning)
		{
			if(maxWorkingMinutes < minutesIn24HourPeriod)
			{
                Zeitraum overallPeriod = eintrag.GetOverallPeriod() ?? ts_DateTime.BaseDatePeriod;

                // Kann auch in den Dienst vom gleichen Tag gefallen sein!
                if (h24HourPeriod.OverlapsWith(overallPeriod, PeriodComparisonType.Overlaps))
                {
                    warning = new DutyRosterEntryWarning(
                        string.Format(Properties.Resources.DienstplanManager_CheckWorkingTimein24h, h24HourPeriod.Start,
                            minutesIn24HourPeriod.ToHourString(), maxWorkingMinutes.ToHourString()), 10, null);
                    return true;
                }
			}
			warning = null;
			return false;
		}

		private void CheckNightSleepTime(IDataDienstplanEintrag eintrag1, IDataDienstplanEintrag eintrag2, IList<IDutyRosterEntryWarning> errorLog, bool checkFirstShift)
		{
			// Both entries need working time; then the last shift with a period of the first entry
			// and the first such shift of the second are compared. Example: an end at 22:00 plus
			// 660 minutes is 09:00, so a next start at 06:00 adds a warning.
			if(!eintrag1.HasArbeitszeit() || !eintrag2.HasArbeitszeit()) return;

			var lastShift = eintrag1.WorkShifts.Last(n => n.Period.HasValue);
			var firstShift = eintrag2.WorkShifts.First(n => n.Period.HasValue);

			// Nachtzeitruhezeit
			var nightTimeSleep = eintrag1.Contract.ContractType.PersoParameter.NightTimeSleepMinutes;
			// ShiftIndex is one less than the GetVal() of the second entry's first shift when
			// checkFirstShift is set, otherwise of the first entry's last shift.
			if(lastShift.Period.Value.End.AddMinutes(nightTimeSleep) > firstShift.Start)
				errorLog.Add(new DutyRosterEntryWarning(string.Format(Properties.Resources.DienstplanManager_RestPeriodRuleBrokenError, nightTimeSleep.ToHourString(), lastShift.Period.Value.End.ToShortTimeString(), firstShift.Period.Value.Start.ToShortTimeString()), 10, null) { ShiftIndex = checkFirstShift ? firstShift.Shift.GetVal() - 1 : lastShift.Shift.GetVal() - 1 });
		}

		public void RemoveCacheEntries(IEnumerable<ts_DataContract> contracts)
		{
			// A hash set keeps the membership test per cache key cheap; ToList copies the matching
			// keys first because removing from a dictionary while enumerating its keys throws.
			var contractsHS = contracts.ToHashSet();

			foreach (var item in m_warningsCache.Keys.Where(e => contractsHS.Contains(e.Contract)).ToList())
				m_warningsCache.Remove(item);
		}

		private void CheckNightSleepAndFreeTime(IDataDienstplanEintrag eintrag1, IDataDienstplanEintrag eintrag2, IList<IDutyRosterEntryWarning> errorLog, bool checkFirstShift)
		{
			// Unlike the night-rest overload, this one tolerates null entries, as the day two away
			// from the checked one may not exist.
			if(eintrag1 == null || !eintrag1.HasArbeitszeit() || eintrag2 == null || !eintrag2.HasArbeitszeit()) return;

			var lastShift = eintrag1.WorkShifts.Last(n => n.Period.HasValue);
            var firstShift = eintrag2.WorkShifts.First(n => n.Period.HasValue);

			// Ruhezeit am Wochenende
			var minimumFreeTime = eintrag1.Contract.ContractType.PersoParameter.MinimumFreeTimeMinutes;
			// Same comparison as the night-rest check, but with MinimumFreeTimeMinutes from the
			// first entry's contract parameter and the free-day message.
			if(lastShift.Period.Value.End.AddMinutes(minimumFreeTime) > firstShift.Start)
				errorLog.Add(new DutyRosterEntryWarning(string.Format(Properties.Resources.DienstplanManager_RestPeriodOnFreeDayRuleBrokenError, minimumFreeTime.ToHourString(), lastShift.Period.Value.End.ToShortTimeString(), firstShift.Period.Value.Start.ToShortTimeString()), 10, null) { ShiftIndex = checkFirstShift ? firstShift.Shift.GetVal() - 1 : lastShift.Shift.GetVal() - 1 });
		}
	}
}
