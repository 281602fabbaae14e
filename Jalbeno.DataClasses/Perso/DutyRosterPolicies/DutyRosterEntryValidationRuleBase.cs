/*
 * Gives the roster rules a common base. Derived rules supply their id, name, settings type, check,
 * fresh settings and clone. Initialize does nothing by default, and ToString shows the display
 * name.
 */
using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>Base of the roster rules; a rule that needs neither the roster nor its settings ignores Initialize.</summary>
    public abstract class DutyRosterEntryValidationRuleBase : IDutyRosterEntryValidationRule
    {
        public abstract string Id { get; }
        public abstract string DisplayName { get; }
        public abstract Type ConfigurationType { get; }
        public abstract bool HasExtendedConfiguration { get; }

        /// <summary>
        /// Does nothing here, so a rule that reads the manager or its settings in ValidateEntry has
        /// to override this and keep them itself.
        /// </summary>
        public virtual void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null) { }

        public abstract bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag dutyRosterEntry, IDataDienstplanEintrag dayBefore, IDataDienstplanEintrag nextDay, out IDutyRosterEntryWarning warning);

        public abstract IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(ts_DataPersoParameter tarif);

        public abstract IDutyRosterEntryValidationRule CloneRule();

        /// <summary>
        /// Any place that turns a rule into text, such as a list of policies, gets its DisplayName.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
