/*
 * Computes weekly report values, chosen by the account's formula. MaxMinuten yields weekly
 * overtime minutes above a threshold. FreeDaysInWeek grants a weekly bonus when a week lacks two
 * free days in a row. Settings come from the account's tariff settings for the contract, and
 * missing settings skip the computation. CalculateWeek sums a range of m_daten entries against the
 * threshold. FreeDaysInWeek walks the weeks from GetWeeks, writes m_ZulageProWoche by week index,
 * and adds to the month sum for weeks that overlap the accounting period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelWeekly : RapportFormeln
    {
        public RapportFormelWeekly(ts_DataTimeAccount zeittkonto, Zeitraum period, Zeitraum exactAccountingPeriod, DataClasses.Personal.ts_DataContract contract, IDataDienstplanEintrag[] daten) 
            : base(zeittkonto, period, exactAccountingPeriod, contract, daten)
        {
        }

        /// <summary>
        /// Sums the entries from startindex to endindex inclusive, then turns the total into
        /// overtime minutes or a fixed bonus.
        /// </summary>
        private int CalculateWeek(int startindex, int endindex, [NotNull] WeeklyOvertimeSettings settings)
        {
            int workingMinutes = 0;

            // Wochenzeiten summieren
            for (int i = startindex; i <= endindex; i++)
            {
                if (m_daten[i] != null)
                {
                    IDataDienstplanEintrag workDay = m_daten[i];

                    int ist = 0;

                    // A day with no working time but with a NormalValue-formula account counts the
                    // contract's regular minutes instead, halved if any shift carries an account
                    // with another formula; 480 regular minutes on such a mixed day counts 240.
                    if (settings.CalcDaysWithoutAzWithContractAz &&
                        !workDay.HasArbeitszeit() &&
                        workDay.ContainsFormula(ts_DataTimeAccount.eFormula.NormalValue, true))
                    {
                        if (workDay.WorkShifts.Any(n => n.ShiftType != null && n.ShiftType.TimeAccount.Formula != ts_DataTimeAccount.eFormula.NormalValue))
                        {
                            ist += workDay.RegularWorkingTimeMinutes / 2;
                        }
                        else
                        {
                            ist += workDay.RegularWorkingTimeMinutes;
                        }
                    }
                    else
                    {
                        ist += workDay.TotalWorkingMinutes;
                    }

                    // Ignorierte Zeitkonten abziehen
                    if (settings.IgnoredTimeAccountIds.Count > 0)
                    {
                        foreach (var shift in workDay.GetWorkShifts())
                        {
                            if (shift.TimeAccount != null &&
                                settings.IgnoredTimeAccountIds.Contains(shift.TimeAccount.TimeAccountId))
                            {
                                ist -= shift.WorkingMinutes;
                            }
                        }
                    }

                    // Each day is floored at zero after ignored accounts are subtracted, so one
                    // day cannot lower the week total.
                    workingMinutes += Math.Max(ist, 0);
                }
            }

            int value = 0;

            // The threshold is either the fixed FromMinutes or FromMinutes plus the full-time
            // regular minutes valid at the week's first day (the tuple's Item2).
            int workingTimeExpired = settings.IsWeeklyOvertimeBonusFixValue ?
                settings.FromMinutes : // Fixer Wert, keine Überprüfung, konstantes FromMinutes
                (settings.FromMinutes + m_contract.FullTimeRegularWorkingMinutes(GetDateByIndexTime(startindex)).Item2);

            value = CalculateWeeklyOvertimeMinutes(settings, workingMinutes, workingTimeExpired, value);

            // A configured BonusValue replaces any positive result with that fixed number.
            if (settings.BonusValue != null && value > 0)
            {
                return (int)settings.BonusValue;
            }
            return value;
        }

        /// <summary>
        /// Returns the excess over fromMinutes, capped at UntilMinutes − fromMinutes. With from
        /// 2400 and until 2700, 2800 worked gives 300 and 2500 worked gives 100. At or below the
        /// threshold, the incoming value is returned.
        /// </summary>
        private static int CalculateWeeklyOvertimeMinutes(WeeklyOvertimeSettings settings, int workingMinutes, int fromMinutes, int value)
        {
            // Together the two tests mean working minutes strictly above the threshold.
            if (workingMinutes >= fromMinutes && workingMinutes - fromMinutes > 0)
            {
                if (settings.UntilMinutes != null)
                {
                    if (settings.UntilMinutes.Value < workingMinutes)
                    {
                        value = (int) settings.UntilMinutes - fromMinutes;
                        return value;
                    }
                }

                value = workingMinutes - fromMinutes;
            }
            return value;
        }


        private void FreeDaysInWeek([NotNull] FreeDayInWeekSettings setting)
        {
            foreach (var week in GetWeeks())
            {
                // Counts consecutive free days in this week; a working day resets the count, and a
                // day that is neither working nor on a listed account leaves it unchanged.
                int freeDaysInRow = 0;

                foreach (DutyDay reportDay in week.Entries.OfType<DutyDay>())
                {
                    if (reportDay != null)
                    {
                        if (reportDay.HasArbeitszeit())
                        {
                            freeDaysInRow = 0;
                        }
                        else if (reportDay.GetWorkShift(ts_Schicht.First).ShiftType != null && setting.AccountIds.Contains(reportDay.GetWorkShift(ts_Schicht.First).ShiftType.TimeAccountId))
                        {
                            freeDaysInRow++;
                        }
                    }

                    // Two consecutive free days satisfy the week, so the scan stops.
                    if (freeDaysInRow == 2)
                        break;
                }

                // A week without two consecutive free days earns a bonus of 1.0.
                if (freeDaysInRow < 2)
                {
                    double wochenzulage = 1.0d;

                    // Scales the bonus by the work percent of the week's first non-null entry, or
                    // 100 if there is none; at 80 percent the bonus is 0.8.
                    if (setting.IsWorkPensumDependent)
                    {
                        double workPensum = 100d;
                        IDataDienstplanEintrag reportDay = week.Entries.FirstOrDefault(n => n != null);
                        if (reportDay != null)
                        {
                            workPensum = reportDay.WorkPercent;
                        }
                        wochenzulage = wochenzulage * workPensum / 100d;
                    }

                    // The per-week value is written even for weeks outside the accounting period;
                    // only overlapping weeks add to the month sum.
                    m_ZulageProWoche[week.WeekIndex] = wochenzulage;

                    // Im Abrechnungszeitraum
                    if (m_AbrZeitraum.OverlapsWith(week.Period))
                    {
                        m_ZulageMoSumme.AddValue(wochenzulage);
                    }
                }
            }
        }

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
            // Other formulas match no case and compute nothing.
            switch (m_zeitkonto.Formula)
            {
                case ts_DataTimeAccount.eFormula.MaxMinuten:
                    WeeklyOvertimeSettings weeklyOvertimeSettings = m_zeitkonto.GetTimeAccountTarifSettings<WeeklyOvertimeSettings>(m_contract);
                    if (weeklyOvertimeSettings == null)
                        return;
                    WeeklyHours(weeklyOvertimeSettings);
                    break;
                case ts_DataTimeAccount.eFormula.FreeDaysInWeek:
                    var freeDayInWeekSettings = m_zeitkonto.GetTimeAccountTarifSettings<FreeDayInWeekSettings>(m_contract);
                    if (freeDayInWeekSettings == null)
                        return;
                    FreeDaysInWeek(freeDayInWeekSettings);
                    break;
            }
        }

        /// <summary>
        /// One week of report data; WeekIndex is the slot in m_ZulageProWoche.
        /// </summary>
        private class Week
        {
            public Zeitraum Period { get; set; }

            public IDataDienstplanEintrag[] Entries { get; set; }

            public int WeekIndex { get; set; }
        }
    }
}
