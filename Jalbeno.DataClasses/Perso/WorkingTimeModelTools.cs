using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Where a date falls in a working cycle. Cycles run from a fixed first day, 1 January 0001 (a Monday), moved on by
    /// the contract's offset: with offset 0 every cycle whose length is a number of weeks starts on a Monday.
    /// </summary>
    public static class WorkingTimeModelTools
    {
        /// <summary>The date's day in the cycle, counted from 1 (1 to cycleLength); 0 for a cycle without days.</summary>
        public static int GetZyklusOffset(DateTime date, int cycleLength, int contractOffset)
        {
            if (cycleLength <= 0) return 0;
            var day = (long)(date.Date - DateTime.MinValue).Days + contractOffset;
            return (int)(((day % cycleLength) + cycleLength) % cycleLength) + 1;
        }

        /// <summary>The day of the contract's cycle that falls on the date; null without a cycle or days.</summary>
        public static ts_DataWorkingTimeModelDay GetCycleEntry(ts_DataContractWorkingTimeModel contractWorkingCycle, DateTime date)
        {
            var days = contractWorkingCycle?.WorkingCycle?.WorkingTimeModelDays;
            if (days == null || days.Count == 0) return null;
            return days[GetZyklusOffset(date, days.Count, contractWorkingCycle.Offset) - 1];
        }

        /// <summary>
        /// The run of the contract's cycle (first to last day of the cycle) that contains the date; empty when the contract has
        /// no cycle with days then.
        /// </summary>
        public static Jalbeno.Framework.Tools.Zeitraum GetFirstDayOfWorktimeModel(DateTime date, Personal.ts_DataContractDepartment contractDepartment)
        {
            var cycle = contractDepartment?.Contract?.GetContractPersoWorkingCycle(date);
            var length = cycle?.WorkingCycle?.WorkingTimeModelDays.Count ?? 0;
            if (length == 0) return new Jalbeno.Framework.Tools.Zeitraum();
            var start = date.Date.AddDays(1 - GetZyklusOffset(date, length, cycle.Offset));
            return new Jalbeno.Framework.Tools.Zeitraum(start, start.AddDays(length - 1));
        }
    }
}
