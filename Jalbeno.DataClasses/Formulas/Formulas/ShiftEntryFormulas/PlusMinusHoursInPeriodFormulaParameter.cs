using System;

namespace Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas
{
    /// <summary>
    /// The settings of the plus-minus-hours formula: periods of PeriodCount weeks from the first Sunday-ended week of
    /// StartMonth, whose worked minus regular minutes are balanced; NoNegativeValues clears a negative balance.
    /// </summary>
    [Serializable]
    public class PlusMinusHoursInPeriodFormulaParameter
    {
        public int StartMonth { get; set; } = 1;
        public int PeriodCount { get; set; } = 1;
        public bool NoNegativeValues { get; set; }
    }
}
