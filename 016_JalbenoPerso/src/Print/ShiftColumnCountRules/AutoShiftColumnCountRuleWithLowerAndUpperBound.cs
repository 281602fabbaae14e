/*
 * Clamps the auto shift column count between a minimum and a maximum from the format settings.
 * Both bounds are doubled when regular working time columns are printed, so they match the doubled
 * count from the base rule.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public class AutoShiftColumnCountRuleWithLowerAndUpperBound : AutoShiftColumnCountRule
    {
        private readonly int m_lowerBound;
        private readonly int m_upperBound;

        public AutoShiftColumnCountRuleWithLowerAndUpperBound(RapportPrintMatrixSettings rapportPrintSettings) : base(rapportPrintSettings)
        {
            // Example: min 2 and max 5 with regular columns printed give bounds 4 and 10.
            this.m_lowerBound = rapportPrintSettings.PrintRegularWorkingTimeShiftColumns ? rapportPrintSettings.FormatSettings.MinShiftColumnCount * 2 : rapportPrintSettings.FormatSettings.MinShiftColumnCount;
            this.m_upperBound = rapportPrintSettings.PrintRegularWorkingTimeShiftColumns ? rapportPrintSettings.FormatSettings.MaxShiftColumnCount * 2 : rapportPrintSettings.FormatSettings.MaxShiftColumnCount;
        }

        public override int GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            int c = base.GetColumnCount(shiftModels);
            // The lower bound is checked first; the factory only builds this rule when min does
            // not exceed max.
            if (c < m_lowerBound)
                return m_lowerBound;

            if (c > m_upperBound)
                return m_upperBound;

            return c;
        }
    }
}
