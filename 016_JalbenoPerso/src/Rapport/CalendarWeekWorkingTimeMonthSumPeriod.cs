/*
 * A working time report column covering one fixed week, captioned "KW " followed by the week
 * number of its start day.
 */
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>A calendar week column of the working time report.</summary>
    public class CalendarWeekWorkingTimeMonthSumPeriod : IWorkingTimeMonthSumPeriod
    {
        private readonly Zeitraum m_week;

        public CalendarWeekWorkingTimeMonthSumPeriod(Zeitraum week)
        {
            m_week = week;
        }

        /// <summary>
        /// The flag is ignored, and the stored week is returned unchanged.
        /// </summary>
        public Zeitraum GetPeriod(bool isMonthWeekPeriod) => m_week;

        public string GetPeriodShortName() => "KW " + m_week.Start.GetKWfromDate();
    }
}
