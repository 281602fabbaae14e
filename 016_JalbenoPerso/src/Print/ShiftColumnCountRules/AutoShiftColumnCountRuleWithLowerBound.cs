/*
 * Raises the auto shift column count to at least the format settings' minimum, doubled when
 * regular columns are printed. For example, a base result of 4 against a minimum of 3 with regular
 * columns printed becomes 6.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public class AutoShiftColumnCountRuleWithLowerBound : AutoShiftColumnCountRule
    {
        private readonly int m_lowerBound;

        public AutoShiftColumnCountRuleWithLowerBound(RapportPrintMatrixSettings rapportPrintSettings) : base(rapportPrintSettings)
        {
            this.m_lowerBound = rapportPrintSettings.PrintRegularWorkingTimeShiftColumns ? rapportPrintSettings.FormatSettings.MinShiftColumnCount * 2 : rapportPrintSettings.FormatSettings.MinShiftColumnCount;
        }

        public override int GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            int c = base.GetColumnCount(shiftModels);
            // The result can exceed the base rule's cap of 20.
            if (c < m_lowerBound)
                return m_lowerBound;

            return c;
        }
    }
}
