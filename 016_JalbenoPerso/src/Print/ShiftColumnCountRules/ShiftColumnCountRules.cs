/*
 * Maps the minimum and maximum shift column counts from the format settings to a rule. A value of
 * -1 on either side, or 0 as the minimum, means no bound on that side.
 */
namespace Jalbeno.Perso.Print.ShiftColumnCountRules
{
    public static class ShiftColumnCountRules
    {
        public static IShiftColumnCountRule GetRule(RapportPrintMatrixSettings rapportPrintSettings)
        {
            int min = rapportPrintSettings.FormatSettings.MinShiftColumnCount;
            int max = rapportPrintSettings.FormatSettings.MaxShiftColumnCount;
            if (min == -1 && max == -1 || (min == 0 && max == -1))
                return new AutoShiftColumnCountRule(rapportPrintSettings);

            if ((min == -1 || min == 0) && max > 0)
                return new AutoShiftColumnCountRuleWithUpperBound(rapportPrintSettings);

            if (min > 0 && max == -1)
                return new AutoShiftColumnCountRuleWithLowerBound(rapportPrintSettings);

            if (min > 0 && max > 0 && min <= max)
                return new AutoShiftColumnCountRuleWithLowerAndUpperBound(rapportPrintSettings);

            // Reached with max 0 for any min, for example min 5 and max 0, which gives zero
            // columns.
            if (max == 0)
                return new AlwaysZeroShiftColumnCountRule();

            // All other pairs land here, such as min 5 with max 3, or any max below -1.
            return new DefaultShiftColumnCountRule(rapportPrintSettings);
        }
    }
}
