using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

// The half of AccountValueValidationRule the first commit lacks: taking over the configuration of the policy and the
// time account it names, as its sibling rules do.
public partial class AccountValueValidationRule
{
    public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration? configurationData = null)
    {
        m_configurationData = (AccountValueValidationRuleConfiguration)configurationData;
        m_account = m_configurationData == null ? null
            : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(m_configurationData.AccountId);
    }
}
