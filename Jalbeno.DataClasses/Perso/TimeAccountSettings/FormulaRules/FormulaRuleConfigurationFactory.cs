namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>
    /// Makes the formula rules by their id. The tree holds no rule implementations, so no id resolves: every id gives
    /// null, and the formula skips the rule.
    /// </summary>
    public class FormulaRuleConfigurationFactory
    {
        public static FormulaRuleConfigurationFactory Instance { get; } = new FormulaRuleConfigurationFactory();

        public IFormulaRule CreateFormulaRule(string formulaRuleId) => null;
    }
}
