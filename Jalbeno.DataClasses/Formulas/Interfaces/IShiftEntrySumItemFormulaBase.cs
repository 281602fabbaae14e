using Jalbeno.DataClasses.Formulas.Models;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>A formula that builds the whole sum cell of a contract itself (value, caption, colours, period).</summary>
    public interface IShiftEntrySumItemFormulaBase : IFormula
    {
        SumItem GetSumItem(ShiftEntryFormulaValueModel model);
    }
}
