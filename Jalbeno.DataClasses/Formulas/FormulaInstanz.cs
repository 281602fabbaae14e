using Jalbeno.DataClasses.Formulas.Models;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A configured formula taken into use by a roster: the configuration with its formula, which a roster manager
    /// resets and calculates over its rows and then asks for values per contract.
    /// </summary>
    public class FormulaInstanz
    {
        public FormulaInstanz(IFormulaConfiguration formulaConfiguration)
        {
            FormulaConfiguration = formulaConfiguration;
            Formula = formulaConfiguration.Formula;
        }

        public IFormulaConfiguration FormulaConfiguration { get; }
        public IFormula Formula { get; }

        public override string ToString() => FormulaConfiguration.Name;
    }
}
