namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>One policy: the id of the validation rule and the rule's configuration as XML (of the rule's ConfigurationType).</summary>
    public class DutyRosterPolicy
    {
        public string ValidationRuleId { get; set; }
        public string ValidationRuleConfiguration { get; set; }
    }
}
