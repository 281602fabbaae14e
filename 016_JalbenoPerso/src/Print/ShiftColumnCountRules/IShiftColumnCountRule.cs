/*
 * Computes a column count for a list of shift models.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public interface IShiftColumnCountRule
    {
        int GetColumnCount(IReadOnlyList<ShiftModel> shiftModels);

        bool CountsShiftModels { get; }
    }
}
