using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>A rule of the extra-time-by-rules formula: which rule (by id) and its configuration.</summary>
    [Serializable]
    public class RuleSetting
    {
        public string FormulaRuleId { get; set; }
        public FormulaRuleConfiguration FormulaRuleConfiguration { get; set; } = new FormulaRuleConfiguration();
    }
}
