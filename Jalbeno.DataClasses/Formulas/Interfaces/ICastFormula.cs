using Jalbeno.DataClasses.Formulas.Models;

namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>A formula over the casts of each contract (calculated over a <see cref="CastCountingFormulaModel"/>, asked per contract).</summary>
    public interface ICastFormula : IFormula
    {
    }
}
