/*
 * Break column rule that gives zero unpaid and zero paid break columns for any input and reports
 * that it does not count shift models.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftBreakColumnCountRules
{
    public class AlwaysZeroShiftBreakColumnCountRule : IShiftBreakColumnCountRule
    {
        public (int UnpaidBreaks, int PaidBreaks) GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            return (0, 0);
        }

        public bool CountsShiftModels => false;
    }
}
