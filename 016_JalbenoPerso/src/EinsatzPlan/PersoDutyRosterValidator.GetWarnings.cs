using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of PersoDutyRosterValidator the first commit lacks: the warnings of a day.
    public partial class PersoDutyRosterValidator
    {
        /// <summary>
        /// The warnings of a duty day: those of the policies of the contract's parameter set (each checked with the
        /// day before and after) and of the rest periods. Cached per day until <see cref="RemoveCacheEntries"/>.
        /// A date without a roster entry has nothing to check.
        /// </summary>
        public IList<IDutyRosterEntryWarning> GetWarnings(ts_DataContractDepartment persoContract, object dutyDayOrDate)
        {
            if (!(dutyDayOrDate is DutyDay entry))
                return new List<IDutyRosterEntryWarning>(0);
            if (m_warningsCache.TryGetValue(entry, out var cached))
                return cached;

            var warnings = new List<IDutyRosterEntryWarning>();
            if (ValidationsDictionary.TryGetValue(persoContract.Contract.ContractType.PersoParameter, out var rules))
            {
                var dayBefore = m_dutyRosterManager.GetDienstplanEintragOutOfRange(entry.Contract, entry.Date.AddDays(-1));
                var nextDay = m_dutyRosterManager.GetDienstplanEintragOutOfRange(entry.Contract, entry.Date.AddDays(1));
                foreach (var rule in rules)
                {
                    if (!rule.ValidateEntry(persoContract, entry, dayBefore, nextDay, out var warning) && warning != null)
                        warnings.Add(warning);
                }
            }
            CheckNightSleepTime(entry, warnings);

            m_warningsCache[entry] = warnings;
            return warnings;
        }
    }
}
