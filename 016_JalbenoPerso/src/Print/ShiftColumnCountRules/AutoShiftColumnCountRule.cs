/*
 * Derives the shift column count from the largest number of actual shifts in any model. When
 * regular working time columns are printed, it takes the larger of the actual and regular maxima
 * and doubles it. The result is then capped at 20.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public class AutoShiftColumnCountRule : IShiftColumnCountRule
    {
        protected readonly bool m_printRegularShiftEntries;
        protected readonly bool m_isPersoContract;

        public AutoShiftColumnCountRule(RapportPrintMatrixSettings rapportPrintSettings)
        {
            this.m_printRegularShiftEntries = rapportPrintSettings.PrintRegularWorkingTimeShiftColumns;
            this.m_isPersoContract = rapportPrintSettings.IsPersoContract;
        }

        public virtual int GetColumnCount( IReadOnlyList<ShiftModel> shiftModels )
        {
            // The nullable cast makes Max return null on an empty or shiftless list, which becomes
            // 0 instead of throwing.
            int actualCount = shiftModels.Where(d => d.ActualShift != null).Max(d => (int?)d.ActualShift.GetNumberOfShifts()) ?? 0;
            if (m_printRegularShiftEntries)
            {
                int regularCount = shiftModels.Where(d => d.RegularShift != null).Max(d => (int?)d.RegularShift.GetNumberOfShifts()) ?? 0;
                if (actualCount < regularCount)
                    actualCount = regularCount;
            }
            if (m_printRegularShiftEntries)
                actualCount *= 2;

            // Example: a regular maximum of 7 gives 14, while a maximum of 12 gives 24 and is
            // capped to 20.
            if (actualCount > 20)
                actualCount = 20;

            return actualCount;
        }

        public bool CountsShiftModels { get { return true; } }
    }
}
