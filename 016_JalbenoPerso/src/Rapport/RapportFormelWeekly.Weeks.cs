using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelWeekly
    {
        /// <summary>
        /// The weekly overtime of each calendar week the period touches; a week counts in the month when its Sunday
        /// lies in the accounting period.
        /// </summary>
        private void WeeklyHours(WeeklyOvertimeSettings settings)
        {
            foreach (var week in GetWeeks())
            {
                if (week.Entries.Length == 0)
                {
                    continue;
                }

                var first = System.Math.Max(0, (week.Period.Start - m_Zeitraum.Start.Date).Days);
                var value = CalculateWeek(first, first + week.Entries.Length - 1, settings);
                m_ZulageProWoche[week.WeekIndex] = value;
                if (value != 0 && m_AbrZeitraum.ContainsDate(week.Period.End))
                {
                    m_ZulageMoSumme.AddValue(value);
                }
            }
        }

        /// <summary>
        /// The calendar weeks (Monday to Sunday) the period touches, in order: each with the entries of its days inside
        /// the period (m_daten from the period start) and its index into m_ZulageProWoche.
        /// </summary>
        private IEnumerable<Week> GetWeeks()
        {
            if (m_Zeitraum.IsEmpty) yield break;
            var monday = m_Zeitraum.Start.Date.AddDays(-(((int)m_Zeitraum.Start.DayOfWeek + 6) % 7));
            for (int index = 0; index < m_Wochen; index++, monday = monday.AddDays(7))
            {
                var first = Math.Max(0, (monday - m_Zeitraum.Start.Date).Days);
                var last = Math.Min(m_daten.Length - 1, (monday.AddDays(6) - m_Zeitraum.Start.Date).Days);
                yield return new Week
                {
                    Period = new Zeitraum(monday, monday.AddDays(6)),
                    Entries = last < first ? new IDataDienstplanEintrag[0] : m_daten.Skip(first).Take(last - first + 1).ToArray(),
                    WeekIndex = index,
                };
            }
        }
    }
}
