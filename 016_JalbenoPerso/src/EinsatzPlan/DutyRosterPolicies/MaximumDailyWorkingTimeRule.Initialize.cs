using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

// The half of MaximumDailyWorkingTimeRule the first commit lacks: taking over the configuration of the policy, as its sibling rules do.
public partial class MaximumDailyWorkingTimeRule
{
    public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration? configurationData = null)
    {
        m_configurationData = (MaximumDailyWorkingTimeRuleConfiguration)configurationData;
    }
}
