using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelUeberstunden
    {
        /// <summary>The overtime of a day: the minutes worked (with paid-off time) beyond its regular minutes.</summary>
        private static int DayOvertime(DataClasses.Perso.IDataDienstplanEintrag entry)
            => entry.TotalWorkingMinutesWithPaidOffWorkingMinutes - entry.RegularWorkingTimeMinutes;

        private bool IsCounted(DataClasses.Perso.IDataDienstplanEintrag entry, bool onlyDaysWithWorkingTime)
            => entry != null && m_AbrZeitraum.ContainsDate(entry.Date) && (!onlyDaysWithWorkingTime || entry.HasArbeitszeit());

        /// <summary>
        /// Daily overtime: each counted day of the accounting period adds its overtime to the month (and to its week when
        /// weekly values print); the day's own value is kept only when daily values print.
        /// </summary>
        private void Daily(bool printDailyValues, bool onlyDaysWithWorkingTime, bool printWeeklyValues)
        {
            for (var i = 0; i < m_daten.Length; i++)
            {
                var entry = m_daten[i];
                if (!IsCounted(entry, onlyDaysWithWorkingTime))
                {
                    continue;
                }

                m_soll += entry.RegularWorkingTimeMinutes;
                var day = new RapportEntry(DayOvertime(entry), entry.Date, m_zeitkonto.IsMinute);
                if (printDailyValues)
                {
                    m_ZulageProTag[i] = day;
                }

                if (printWeeklyValues)
                {
                    AddToWeek(entry.Date, day.Value);
                }

                m_ZulageMoSumme.AddCostUnitValues(day);
            }
        }

        /// <summary>Daily overtime summed per calendar week: each week's balance is kept and added to the month.</summary>
        private void Week(bool printDailyValues, bool onlyDaysWithWorkingTime) => Daily(printDailyValues, onlyDaysWithWorkingTime, true);

        /// <summary>
        /// Monthly overtime against a target of the weekly regular minutes times WEEKS_IN_MONTH_FACTOR, spread over
        /// the days of the month: the minutes worked in the accounting period less the target of its days.
        /// </summary>
        private void Monthly4_348()
        {
            var daysInMonth = new YearMonth(m_AbrZeitraum.Start).DaysInMonth();
            var target = 0d;
            var actual = 0;
            foreach (var entry in m_daten)
            {
                if (entry == null || !m_AbrZeitraum.ContainsDate(entry.Date))
                {
                    continue;
                }

                actual += entry.TotalWorkingMinutes;
            }

            foreach (var day in m_AbrZeitraum.Days)
            {
                target += m_contract.ContractType.RegularWorkingTimeMinutes * WEEKS_IN_MONTH_FACTOR / daysInMonth;
            }

            m_soll = (int)Math.Round(target, 0);
            m_ZulageMoSumme.AddValue(actual - m_soll);
        }

        private void AddToWeek(DateTime date, double value)
        {
            var week = RapportMatrix.GetWeekIndexByDate(m_Zeitraum, date);
            if (week >= 0 && week < m_ZulageProWoche.Length)
            {
                m_ZulageProWoche[week] += value;
            }
        }
    }
}
