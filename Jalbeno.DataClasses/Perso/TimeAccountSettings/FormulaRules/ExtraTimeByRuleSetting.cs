using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>The tariff settings of the extra-time-by-rules formula: its rules in order, the tax span (minutes) and the accounts left out.</summary>
    [Serializable]
    public class ExtraTimeByRuleSetting
    {
        public List<RuleSetting> Rules { get; set; } = new List<RuleSetting>();
        public int TaxSpan { get; set; }
        public List<int> ExcludedTimeaccounts { get; set; } = new List<int>();
    }
}
