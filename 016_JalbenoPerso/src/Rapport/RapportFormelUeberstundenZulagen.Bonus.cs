using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelUeberstundenZulagen
    {
        /// <summary>
        /// The weeks of the accounting period with their day indexes: calendar weeks (Monday to Sunday), or with
        /// bonusType 2 runs of seven days from the period's start.
        /// </summary>
        private IEnumerable<List<int>> GetWeeks(int bonusType)
        {
            var start = bonusType == 2 ? m_AbrZeitraum.Start.Date : m_AbrZeitraum.Start.Date.GetLastWeekday(DayOfWeek.Monday);
            for (var weekStart = start; weekStart <= m_AbrZeitraum.End.Date; weekStart = weekStart.AddDays(7))
            {
                var days = new List<int>(7);
                for (var d = 0; d < 7; d++)
                {
                    var index = (weekStart.AddDays(d) - m_Zeitraum.Start.Date).Days;
                    if (index >= 0 && index < m_daten.Length)
                    {
                        days.Add(index);
                    }
                }

                yield return days;
            }
        }

        private int GetTargetMinutes(int index)
            => m_datenSoll != null && index < m_datenSoll.Length && m_datenSoll[index] != null ? GetWorkingMinutes(m_datenSoll[index]) : m_daten[index]?.RegularWorkingTimeMinutes ?? 0;

        /// <summary>The bonus of each week whose minutes exceed the target by more than the bonus-free minutes, booked on the week's last day.</summary>
        private void Weekly(int bonusType)
        {
            foreach (var week in GetWeeks(bonusType))
            {
                var days = week.Where(i => m_daten[i] != null).ToList();
                if (days.Count == 0)
                {
                    continue;
                }

                var bonus = CalculateWeeklyBonus(days.Sum(i => GetWorkingMinutes(m_daten[i])), days.Sum(GetTargetMinutes));
                if (bonus <= 0)
                {
                    continue;
                }

                var last = days.Last();
                m_ZulageProTag[last] = new RapportEntry(bonus, m_daten[last].Date, m_zeitkonto.IsMinute);
                AddToWeek(m_daten[last].Date, bonus);
                m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[last]);
            }
        }

        /// <summary>The extra time of each day of the accounting period beyond its target.</summary>
        private void Daily()
        {
            for (var i = 0; i < m_daten.Length; i++)
            {
                if (m_daten[i] == null || !m_AbrZeitraum.ContainsDate(m_daten[i].Date))
                {
                    continue;
                }

                var extra = CalculateExtratime(GetWorkingMinutes(m_daten[i]), GetTargetMinutes(i), 0);
                if (extra > 0)
                {
                    m_ZulageProTag[i] = new RapportEntry(extra, m_daten[i].Date, m_zeitkonto.IsMinute);
                    m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);
                }
            }
        }

        /// <summary>The month's minutes beyond its target and the bonus-free minutes; with onlyRegularWorkingDays only days with regular time count.</summary>
        private void Monthly(bool onlyRegularWorkingDays)
        {
            var days = Enumerable.Range(0, m_daten.Length)
                .Where(i => m_daten[i] != null && m_AbrZeitraum.ContainsDate(m_daten[i].Date) && (!onlyRegularWorkingDays || m_daten[i].RegularWorkingTimeMinutes > 0))
                .ToList();
            var bonus = CalculateWeeklyBonus(days.Sum(i => GetWorkingMinutes(m_daten[i])), days.Sum(GetTargetMinutes));
            if (bonus > 0)
            {
                m_ZulageMoSumme.AddValue(bonus);
            }
        }

        /// <summary>Adds the daily extra time of the days in weeks that gave no weekly bonus.</summary>
        private void AddDaily2Week()
        {
            foreach (var week in GetWeeks(1))
            {
                if (week.Any(i => m_ZulageProTag[i] != null))
                {
                    continue;
                }

                foreach (var i in week.Where(i => m_daten[i] != null && m_AbrZeitraum.ContainsDate(m_daten[i].Date)))
                {
                    var extra = CalculateExtratime(GetWorkingMinutes(m_daten[i]), GetTargetMinutes(i), 0);
                    if (extra > 0)
                    {
                        m_ZulageProTag[i] = new RapportEntry(extra, m_daten[i].Date, m_zeitkonto.IsMinute);
                        AddToWeek(m_daten[i].Date, extra);
                        m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);
                    }
                }
            }
        }

        /// <summary>Each week's actual minutes less its plan minutes; a positive difference is booked on the week's last day.</summary>
        private void DiffPlanActualInWeek()
        {
            foreach (var week in GetWeeks(1))
            {
                var days = week.Where(i => m_daten[i] != null && m_datenSoll?[i] != null).ToList();
                if (days.Count == 0)
                {
                    continue;
                }

                var diff = days.Sum(i => GetWorkingMinutes(m_daten[i])) - days.Sum(i => GetWorkingMinutes(m_datenSoll[i]));
                if (diff > 0)
                {
                    var last = days.Last();
                    m_ZulageProTag[last] = new RapportEntry(diff, m_daten[last].Date, m_zeitkonto.IsMinute);
                    AddToWeek(m_daten[last].Date, diff);
                    m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[last]);
                }
            }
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
