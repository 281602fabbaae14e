/*
 * Computes a work-time bonus over fixed month-based periods for a report. GetPeriod builds the
 * period from the WorkTimeInPeriodSettings start month and month count, and returns the given
 * period unchanged for other settings. ComputeZulagen walks the roster entries in array order and
 * moves to the next period once an entry's date passes the current one. It counts the days in that
 * period whose result exceeds CountFromMinutes and grants the part above BonusFromMinutes while
 * the count lies within MinCount and MaxCount.
 */
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using System.Collections.Generic;

namespace Jalbeno.Perso.Rapport.Formulas
{
    public class WorktimeInPeriodReportFormula : RapportFormeln
    {
        public static Zeitraum GetPeriod(Zeitraum period, ts_DataTimeAccount zeitkonto, bool isCurrentMonthEnd = true)
        {
            var s = zeitkonto.Settings as WorkTimeInPeriodSettings;
            if (s == null)
                return period;
            return PeriodTypeTools.GetFixStartPeriodForMonth(period, s.StartMonth, s.MonthCount, zeitkonto.IsMonthWeekPeriod, isCurrentMonthEnd);
        }

        public WorktimeInPeriodReportFormula([NotNull] ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, [NotNull] ts_DataContract contract, [NotNull] IDataDienstplanEintrag[] daten)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
        }

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
            double tempZulage;
            double lastSum;
            int weekIndex;
            var s = m_zeitkonto.Settings as WorkTimeInPeriodSettings;
            if (s == null)
                return;
            int daysCount = 0;
            // The derived period can reach outside the accounting period, so days outside it still
            // raise daysCount and get a per-day entry, but they are kept out of the monthly and
            // weekly sums.
            var zeitraum = GetPeriod(m_AbrZeitraum, m_zeitkonto);
            for (int i = 0; i < m_daten.Length; i++)
            {
                var d = m_daten[i];
                if (d == null)
                    continue;

                weekIndex = RapportMatrix.GetWeekIndexByDate(m_Zeitraum, d.Date);

                if (d.Date > zeitraum.End)
                {
                    // The next period starts the day after the current one ends, is built with
                    // isCurrentMonthEnd false, and restarts the qualifying-day count at zero.
                    zeitraum = GetPeriod(new Zeitraum(zeitraum.End.AddDays(1)), m_zeitkonto, false);
                    daysCount = 0;
                }

                if (zeitraum.ContainsDate(d.Date))
                {
                    tempZulage = WorkTimeInPeriodFormula.GetEntryResult(s, d);
                    if (tempZulage - s.CountFromMinutes > 0)
                        daysCount++;
                    // Zero for MinCount or MaxCount switches that bound off. Example: with
                    // MinCount 2, CountFromMinutes 0 and BonusFromMinutes 60, a first day with
                    // result 300 only sets daysCount to 1, and a second day with 200 sets it to 2
                    // and gives lastSum 140.
                    if (s.MinCount == 0 || daysCount >= s.MinCount)
                        if (s.MaxCount == 0 || daysCount <= s.MaxCount)
                        {

                            lastSum = tempZulage - s.BonusFromMinutes;
                            if (lastSum > 0)
                            {
                                m_ZulageProTag[i] = new RapportEntry(lastSum, d.Date, m_zeitkonto.IsMinute);
                                if (m_AbrZeitraum.ContainsDate(d.Date))
                                {
                                    m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i], 1);
                                    m_ZulageProWoche[weekIndex] += lastSum;
                                }
                            }
                        }

                }
            }
        }
    }
}
