/*
 * Shift column rule that returns zero columns for any input and reports that it does not count
 * shift models.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public class AlwaysZeroShiftColumnCountRule : IShiftColumnCountRule
    {
        public int GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            return 0;
        }

        public bool CountsShiftModels { get { return false; } }
    }
}
