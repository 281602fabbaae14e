/*
 * Chooses the break column rule from the print settings. When break columns are shown, it returns
 * an auto rule bounded by the format settings' min and max unpaid and paid counts; otherwise it
 * returns a rule that always yields zero.
 */
namespace Jalbeno.Perso.Print.ShiftBreakColumnCountRules
{
    public static class ShiftBreakColumnCountRule
    {
        public static IShiftBreakColumnCountRule GetRule(RapportPrintMatrixSettings settings)
        {
            if (settings.FormatSettings.ShowShiftBreakColumns)
            {
                return new AutoShiftBreakColumnCountRule(
                    settings.FormatSettings.MinShiftUnpaidBreakColumnCount,
                    settings.FormatSettings.MaxShiftUnpaidBreakColumnCount,
                    settings.FormatSettings.MinShiftPaidBreakColumnCount,
                    settings.FormatSettings.MaxShiftPaidBreakColumnCount);
            }

            return new AlwaysZeroShiftBreakColumnCountRule();
        }
    }
}
