using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>A column of the working time report: a month or a calendar week.</summary>
    public interface IWorkingTimeMonthSumPeriod
    {
        /// <summary>The days of the column (a month counted in whole weeks when asked).</summary>
        Zeitraum GetPeriod(bool isMonthWeekPeriod);

        /// <summary>The column's caption.</summary>
        string GetPeriodShortName();
    }
}
