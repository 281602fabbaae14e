using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;

namespace Jalbeno.Perso.Rapport
{
    // The part of RapportFormelOvertimeBonus the first commit lacks that the duty roster's account value rule calls.
    public partial class RapportFormelOvertimeBonus
    {
        /// <summary>
        /// The daily overtime of the day: its worked minutes beyond the minutes from which overtime counts (fixed, or
        /// the day's regular time) plus the offset of the first matching rule; 0 when it stays below.
        /// </summary>
        public static int GetDailyTime(IDataDienstplanEintrag e, DailyOvertimeSettings settings)
            => Math.Max(0, e.TotalWorkingMinutes - (GetFromMinutes(e, settings) + GetMinutesOffset(e, settings)));
    }
}
