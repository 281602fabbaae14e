using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>A rule a duty-roster entry is checked against (a policy of the contract's parameter set).</summary>
    public interface IDutyRosterEntryValidationRule
    {
        string Id { get; }
        string DisplayName { get; }
        /// <summary>The type of the rule's settings (XML serialized in the policy); null when it has none.</summary>
        Type ConfigurationType { get; }
        bool HasExtendedConfiguration { get; }

        void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null);

        /// <summary>False and a warning when the entry breaks the rule.</summary>
        bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag dutyRosterEntry, IDataDienstplanEintrag dayBefore, IDataDienstplanEintrag nextDay, out IDutyRosterEntryWarning warning);

        IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(ts_DataPersoParameter tarif);

        IDutyRosterEntryValidationRule CloneRule();
    }
}
