/*
 * Names a set of holiday compensation rules with a description and a flag for compensating on
 * variable working days, and lists its rules and the PersoParameter rows that use the set.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class HolidayCompensationRuleSet
{
    public int HolidayCompensationRuleSetId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public bool CompensationOnVariableWorkingDay { get; set; }

    /// <summary>
    /// Each rule points back through its non-nullable HolidayCompensationRuleSetId.
    /// </summary>
    public virtual ICollection<HolidayCompensationRule> HolidayCompensationRules { get; set; } = new List<HolidayCompensationRule>();

    public virtual ICollection<PersoParameter> PersoParameters { get; set; } = new List<PersoParameter>();
}
