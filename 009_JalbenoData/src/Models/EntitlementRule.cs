/*
 * Grants a number of days, as a double so fractions fit, from a given short year value on, and
 * optionally belongs to one entitlement rule model.
 */
using System;

namespace Jalbeno.Data.Models;

public class EntitlementRule
{
    public int EntitlementRuleId { get; set; }

    public double Days { get; set; }

    public short FromYear { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int? EntitlementRuleModelId { get; set; }

    public virtual EntitlementRuleModel EntitlementRuleModel { get; set; }
}
