/*
 * Groups entitlement rules under a named model tied to one time account, with an optional cap in
 * whole days and further settings kept as XML text.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class EntitlementRuleModel
{
    public int EntitlementRuleModelId { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int TimeAccountId { get; set; }

    /// <summary>
    /// An int? in whole days, while each rule's Days is a double, so comparing the two mixes types.
    /// </summary>
    public int? MaxDays { get; set; }

    public string XmlSettings { get; set; }

    public virtual TimeAccount TimeAccount { get; set; }

    /// <summary>
    /// Two separate ContractType collections named for the entitlement-rule and jubilee roles; a
    /// contract type shows up in the one whose reference points at this model.
    /// </summary>
    public virtual ICollection<ContractType> ContractTypeEntitlementRuleModels { get; set; } = new List<ContractType>();

    public virtual ICollection<ContractType> ContractTypeJubileeModells { get; set; } = new List<ContractType>();

    public virtual ICollection<EntitlementRule> EntitlementRules { get; set; } = new List<EntitlementRule>();
}
