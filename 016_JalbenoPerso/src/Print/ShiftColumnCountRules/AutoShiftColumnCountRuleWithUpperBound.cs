/*
 * Lowers the auto shift column count to at most the format settings' maximum, doubled when regular
 * columns are printed, and applied after the base rule's own cap of 20.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public class AutoShiftColumnCountRuleWithUpperBound : AutoShiftColumnCountRule
    {
        private readonly int m_upperBound;

        public AutoShiftColumnCountRuleWithUpperBound(RapportPrintMatrixSettings rapportPrintSettings) : base(rapportPrintSettings)
        {
            this.m_upperBound = rapportPrintSettings.PrintRegularWorkingTimeShiftColumns ? rapportPrintSettings.FormatSettings.MaxShiftColumnCount * 2 : rapportPrintSettings.FormatSettings.MaxShiftColumnCount;
        }

        public override int GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            int c = base.GetColumnCount(shiftModels);
            // Example: a base result of 8 with a maximum of 3 and regular columns printed returns
            // 6.
            if (c > m_upperBound)
                return m_upperBound;

            return c;
        }
    }
}
