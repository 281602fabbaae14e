using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.TimeAccountSettings;

namespace Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas
{
    /// <summary>The work-time-in-period formula on one roster day.</summary>
    public static class WorkTimeInPeriodFormula
    {
        /// <summary>The minutes the day counts with: its working time, with other and paid-off time.</summary>
        public static double GetEntryResult(WorkTimeInPeriodSettings settings, IDataDienstplanEintrag entry)
            => entry == null ? 0 : entry.TotalWorkingMinutesWithPaidOffWorkingMinutes;
    }
}
