/*
 * Fixed shift column rule that ignores the shift models and gives 3 columns, or 6 when regular
 * working time columns are printed; it reports that it does not count shift models.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public class DefaultShiftColumnCountRule : IShiftColumnCountRule
    {
        private readonly bool m_printRegularWorkingTimeShiftColumns;

        public DefaultShiftColumnCountRule(RapportPrintMatrixSettings rapportPrintSettings)
        {
            this.m_printRegularWorkingTimeShiftColumns = rapportPrintSettings.PrintRegularWorkingTimeShiftColumns;
        }

        public int GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            if(!m_printRegularWorkingTimeShiftColumns)
                return 3;
            return 6;
        }

        public bool CountsShiftModels { get { return false; } }
    }
}
