/*
 * Wraps a YearMonth as a report column. The flag passes through to GetZeitraum to get its dates,
 * and its header is the first day formatted "MMM yy".
 */
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>A month column of the working time report.</summary>
    public class YearMonthWorkingTimeMonthSumPeriod : IWorkingTimeMonthSumPeriod
    {
        public YearMonthWorkingTimeMonthSumPeriod(YearMonth yearMonth)
        {
            YearMonth = yearMonth;
        }

        public YearMonth YearMonth { get; }

        public Zeitraum GetPeriod(bool isMonthWeekPeriod) => YearMonth.GetZeitraum(isMonthWeekPeriod);

        public string GetPeriodShortName() => YearMonth.FirstDay.ToString("MMM yy");
    }
}
