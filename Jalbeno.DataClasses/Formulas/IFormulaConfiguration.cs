using Jalbeno.DataClasses.Formulas.Models;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>A configured formula (table FormulaConfigurations): which formula, its parameter, its name and code.</summary>
    public interface IFormulaConfiguration
    {
        int FormulaConfigurationId { get; }
        string Name { get; }
        /// <summary>The short code shown as column head.</summary>
        string Code { get; }
        /// <summary>The key of the formula the configuration uses.</summary>
        string Key { get; }
        /// <summary>The module the formula belongs to.</summary>
        int Modul { get; }
        IFormula Formula { get; }
        object FormulaParameter { get; }
        /// <summary>The configuration taken into use with its formula.</summary>
        FormulaInstanz GetConfigurationInstanz() => new FormulaInstanz(this);
    }
}
