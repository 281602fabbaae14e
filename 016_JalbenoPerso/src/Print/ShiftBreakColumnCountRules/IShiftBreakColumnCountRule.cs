/*
 * Computes unpaid and paid break column counts for a list of shift models.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftBreakColumnCountRules
{
    public interface IShiftBreakColumnCountRule
    {
        (int UnpaidBreaks, int PaidBreaks) GetColumnCount(IReadOnlyList<ShiftModel> shiftModels);

        bool CountsShiftModels { get; }
    }
}
