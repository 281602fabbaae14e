using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

// The half of BonusValueValidationRule the first commit lacks: taking over the configuration of the policy and the
// bonus it names, as its sibling rules do.
public partial class BonusValueValidationRule
{
    public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration? configurationData = null)
    {
        m_configurationData = (BonusValueValidationRuleConfiguration)configurationData;
        m_bonus = m_configurationData == null ? null
            : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(m_configurationData.BonusId);
    }
}
