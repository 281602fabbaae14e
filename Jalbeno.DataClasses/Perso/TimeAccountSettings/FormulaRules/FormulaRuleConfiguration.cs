using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>The configuration of a formula rule: its outputs (the rule's own settings are read by the rule).</summary>
    [Serializable]
    public class FormulaRuleConfiguration
    {
        public List<FormulaRuleOutputSetting> OutputSettings { get; set; } = new List<FormulaRuleOutputSetting>();
    }
}
