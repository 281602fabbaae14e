using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>An output of a formula rule: the code its values go under, and the code of their taxable part.</summary>
    [Serializable]
    public class FormulaRuleOutputSetting
    {
        public string OutputCode { get; set; }
        public string TaxableOutputcode { get; set; }
    }
}
