/*
 * Adds up plus/minus hours over a fixed multi-week period for a report. The constructor replaces
 * the accounting period with that fixed period, or with an empty one when the exact accounting
 * period does not end in the month of the report period's end. GetPeriod builds the fixed period
 * from period.Start moved by GetNextWeekday to a Sunday, together with the start month and period
 * count from the settings. ComputeZulagen sums worked minus regular minutes for each entry inside
 * the period, stores the sum on the period's last day, and clears a negative total when
 * NoNegativeValues is set.
 */
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using System;
using System.Collections.Generic;

namespace Jalbeno.Perso.Rapport.Formulas
{
    public class PlusMinusHoursInPeriodFormula : RapportFormeln
    {

        public PlusMinusHoursInPeriodFormula([NotNull] ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, [NotNull] ts_DataContract contract, [NotNull] IDataDienstplanEintrag[] daten)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
            // Without tariff settings of this type for the contract, the accounting period set by
            // the base constructor stays as it is.
            if (m_zeitkonto.GetTimeAccountTarifSettings<PlusMinusHoursInPeriodFormulaParameter>(contract) == null)
                return;
            var exactZeitraum = GetPeriod(exactAccountingPeriod, m_zeitkonto);
            var exactYm = new YearMonth(period.End);
            // Example: a report period ending in March with an exact accounting period ending in
            // February gives an empty period, so ComputeZulagen adds nothing.
            if (!exactYm.GetZeitraum(true).ContainsDate(exactAccountingPeriod.End))
            {
                m_AbrZeitraum = new Zeitraum();
                return;
            }
            m_AbrZeitraum = exactZeitraum;
        }

        public static Zeitraum GetPeriod(Zeitraum period, ts_DataTimeAccount timeAccount)
        {
            var s = (PlusMinusHoursInPeriodFormulaParameter)timeAccount.Settings;
            if (s == null)
                return new Zeitraum();

            return PeriodTypeTools.GetFixStartPeriodForWeek(period.Start.GetNextWeekday(DayOfWeek.Sunday), s.StartMonth, s.PeriodCount);
        }

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
            var s = m_zeitkonto.Settings as PlusMinusHoursInPeriodFormulaParameter;
            if (s == null)
                return;
            if (m_AbrZeitraum.IsEmpty)
                return;

            for (int i = 0; i < m_daten.Length; i++)
            {
                var d = m_daten[i];
                if (d != null && m_AbrZeitraum.ContainsDate(d.Date))
                {
                    m_ZulageMoSumme.AddValue(d.TotalWorkingMinutes - d.RegularWorkingTimeMinutes);
                }
                // Entries and day slots share index i, so the slot whose date equals the period's
                // end gets the monthly sum as it stands after that day.
                if (GetDateByIndexTime(i) == m_AbrZeitraum.End)
                    m_ZulageProTag[i] = m_ZulageMoSumme;
            }
            if (s.NoNegativeValues && m_ZulageMoSumme.Value < 0)
                m_ZulageMoSumme.ClearValue();
        }
    }
}
