using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftBreakColumnCountRules
{
    public interface IShiftBreakColumnCountRule
    {
        (int, int) GetColumnCount(IReadOnlyList<ShiftModel> shiftModels);

        bool CountsShiftModels { get; }
    }
}
