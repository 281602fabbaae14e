/*
 * Computes overtime bonuses for a time account by comparing actual duty entries (m_daten) either
 * with target entries (m_datenSoll) or with contract targets, according to the bonus mode in the
 * account's settings. The constructor loads the settings and, for the 7-day sealed weekly mode,
 * moves the accounting period's start seven days earlier. ComputeZulagen then runs one evaluation
 * per mode. The evaluations write per-day entries into m_ZulageProTag, which is index-aligned with
 * m_daten and m_datenSoll. They add to the month sum m_ZulageMoSumme only for days inside the
 * accounting period, except the cycle evaluation, which books whole cycles. GetWorkingMinutes is
 * the shared measure of a day's worked minutes.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelUeberstundenZulagen : RapportFormeln
    {
        /// <summary>
        /// Target entries, indexed by the same position as m_daten.
        /// </summary>
        private readonly IDataDienstplanEintrag[] m_datenSoll;
        private OvertimeBonusTimeAccountSettings m_overtimeBonusTimeAccountSettings;

        public RapportFormelUeberstundenZulagen(ts_DataTimeAccount zeittkonto, Zeitraum period, Zeitraum exactAccountingPeriod, DataClasses.Personal.ts_DataContract contract, IDataDienstplanEintrag[] daten, IDataDienstplanEintrag[] datenSoll)
            : base(zeittkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_datenSoll = datenSoll;

            m_overtimeBonusTimeAccountSettings = (OvertimeBonusTimeAccountSettings)m_contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(m_zeitkonto);
            // Without settings the constructor stops here, and ComputeZulagen later returns
            // without doing anything.
            if (m_overtimeBonusTimeAccountSettings == null)
            {
                return;
            }

            if (m_overtimeBonusTimeAccountSettings.OvertimeBonus == DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.WeeklySealedBy7Days)
            {
                // Moves the start a week earlier so the preceding week's days take part; an
                // accounting period of 1–31 March becomes 22 February–31 March.
                m_AbrZeitraum = new Zeitraum(m_AbrZeitraum.Start.AddDays(-7), m_AbrZeitraum.End);
            }
        }

        /// <summary>
        /// Returns zero below target; otherwise the excess minus the bonus minutes, floored at
        /// zero, with negative bonus minutes counted as zero. For example, 500 worked, 480 target
        /// and 10 bonus give 10; with −5 bonus the result is 20.
        /// </summary>
        private int CalculateExtratime(int workingMinutes, int targetWorkingMinutes, int bonusMinutes)
        {
            if (workingMinutes < targetWorkingMinutes)
                return 0;

            return Math.Max(workingMinutes - targetWorkingMinutes - Math.Max(bonusMinutes, 0), 0);
        }

        /// <summary>
        /// The result can be negative. Without a fixed value, 2500 worked, 2400 target and a 60
        /// threshold give 40; with a fixed value and a 2400 threshold, 2500 worked gives 100.
        /// </summary>
        private int CalculateWeeklyBonus(int workingMinutes, int targetWorkingMinutes)
        {
            int bonusValue = 0;
            if (m_overtimeBonusTimeAccountSettings.IsWeeklyOvertimeBonusFixValue)
            {
                bonusValue = workingMinutes - m_overtimeBonusTimeAccountSettings.WeeklyOrMonthlyOvertimeBonusFromMinutes;
            }
            else
            {
                bonusValue = workingMinutes - targetWorkingMinutes - m_overtimeBonusTimeAccountSettings.WeeklyOrMonthlyOvertimeBonusFromMinutes;
            }
            return bonusValue;
        }

        private void DiffSollIst()
        {
            // Both m_daten and m_datenSoll are indexed up to this length, so they must be at least
            // as long as m_ZulageProTag.
            for (int i = 0; i < m_ZulageProTag.Length; i++)
            {
                if (m_daten[i] != null && m_datenSoll[i] != null)
                {
                    var actualWorkingMinutes = GetWorkingMinutes(m_daten[i]);
                    var targetWorkingMinutes = GetWorkingMinutes(m_datenSoll[i]);

                    // Only surplus days are stored; a day below target leaves its entry untouched
                    // and does not reduce the sum.
                    if (actualWorkingMinutes - targetWorkingMinutes > 0)
                    {
                        m_ZulageProTag[i] = new RapportEntry(actualWorkingMinutes - targetWorkingMinutes, m_daten[i].Date, m_zeitkonto.IsMinute);
                        // Days outside the accounting period, such as lead-in days, still get a
                        // per-day entry but add nothing to the month sum.
                        if (m_AbrZeitraum.ContainsDate(m_daten[i].Date))
                        {
                            m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);
                        }
                    }
                }
            }
        }

        private void DiffPlanActualInPeriod()
        {
            for (int i = 0; i < m_ZulageProTag.Length; i++)
            {
                if (m_daten[i] != null && m_datenSoll[i] != null)
                {
                    var actualWorkingMinutes = GetWorkingMinutes(m_daten[i]);
                    var targetWorkingMinutes = GetWorkingMinutes(m_datenSoll[i]);

                    // Negative differences are stored too, so under-time offsets overtime in the
                    // sum; days at +60 and −90 give a sum of −30.
                    m_ZulageProTag[i] = new RapportEntry(actualWorkingMinutes - targetWorkingMinutes, m_daten[i].Date, m_zeitkonto.IsMinute);
                    if (m_AbrZeitraum.ContainsDate(m_daten[i].Date))
                    {
                        m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);
                    }
                }
            }

            // A negative total is cleared so the month sum does not go below zero; the per-day
            // entries keep their signs.
            if (m_ZulageMoSumme.Value < 0)
            {
                m_ZulageMoSumme.ClearValue();
            }
        }

        public override void ComputeZulagen(System.Collections.Generic.Dictionary<string, object> dataCache)
        {
            if (m_overtimeBonusTimeAccountSettings == null)
            {
                return;
            }

            switch (m_overtimeBonusTimeAccountSettings.OvertimeBonus)
            {
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.Weekly:
                    Weekly(bonusType: 1);
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.Daily:
                    Daily();
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.Monthly:
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.MonthlyOnlyRegularWorkingDays:
                    // Both monthly modes share one method, and the flag tells them apart.
                    Monthly(onlyRegularWorkingDays: m_overtimeBonusTimeAccountSettings.OvertimeBonus == DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.MonthlyOnlyRegularWorkingDays);
                    break;
                // Runs the weekly evaluation first, then adds the daily part on top of its
                // results.
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.MonthSummaryPlusDay2Week:
                    Weekly(bonusType: 1);
                    AddDaily2Week();
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.DifferenceBetweenTargetAndActualTiming:
                    DiffSollIst();
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.DifferenceBetweenActualAndTargetInAccountingPeriod:
                    DiffPlanActualInPeriod();
                    break;
                // bonusType 2 works together with the accounting period widened by seven days in
                // the constructor.
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.WeeklySealedBy7Days:
                    Weekly(bonusType: 2);
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.InWorkingTimePeriod:
                    WorkTimePeriod();
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.DifferenceBetweenActualAndTargetInWeek:
                    DiffPlanActualInWeek();
                    break;
                case DataClasses.Perso.ts_DataPersoParameter.ts_UeberStdZu.Monthly4_348:
                    Month4_348();
                    break;
            }
        }

        private void Month4_348()
        {
            var monthly4_348 = Monthly4_348(m_AbrZeitraum, m_Zeitraum, m_contract, m_overtimeBonusTimeAccountSettings, m_daten);

            // Both totals are rounded before subtracting; only a positive difference is added, so
            // a month under target adds nothing.
            var extraTimeMinutes = monthly4_348.actualMinutes - monthly4_348.targetMinutes;

            if (extraTimeMinutes > 0)
            {
                m_ZulageMoSumme.AddValue(extraTimeMinutes);
            }
        }

        /// <summary>
        /// For each day, the target is weekly minutes × 4.348 / days in month; the actual value is
        /// the day's total working minutes. With 2400 weekly minutes in a 30-day month, each day
        /// contributes 347.84, so a full month gives 10435.2, returned as 10435.
        /// </summary>
        public static (int targetMinutes, int actualMinutes) Monthly4_348(Zeitraum period, Zeitraum fullPeriod, ts_DataContract contract, OvertimeBonusTimeAccountSettings settings, IDataDienstplanEintrag[] daten)
        {
            YearMonth yearMonth = new YearMonth(period.Start);
            // When YearMonth yields month 0, both totals are returned as zero.
            if (yearMonth.Month == 0)
                return new ValueTuple<int, int>(0, 0);

            // The month length comes from the period start, so a period spanning two months uses
            // the first month's length for every day.
            int daysInMonth = yearMonth.DaysInMonth();
            double targetMinutesExact = 0d;
            double actualMinutesExact = 0d;

            // daten starts at fullPeriod.Start, so ind is the period start's offset into it; a
            // full period from 22 February with a period from 1 March gives 7 in a non-leap year.
            // A negative offset is clamped to 0.
            int ind = (period.Start - fullPeriod.Start).Days;
            if (ind < 0)
                ind = 0;

            foreach (DateTime day in period.Days)
            {
                // Once the entries run out, later days add no target either.
                if (ind >= daten.Length)
                    break;

                int weeklyMinutes;
                double calculated;
                if (settings.IsWeeklyOvertimeBonusFixValue)
                {
                    weeklyMinutes = settings.WeeklyOrMonthlyOvertimeBonusFromMinutes;
                }
                else
                {
                    // A part-time period covering the day overrides the contract type's regular
                    // minutes; the bonus threshold is added on top in both cases.
                    ts_DataContractPartTimePeriods timePeriod = contract.ContractWorkingTimePeriods.FirstOrDefault(n => n.Period.ContainsDate(day));
                    weeklyMinutes = (timePeriod == null ? contract.ContractType.RegularWorkingTimeMinutes : timePeriod.RegularWorkingTimeMinutes) + settings.WeeklyOrMonthlyOvertimeBonusFromMinutes;
                }
                calculated = weeklyMinutes * 4.348 / daysInMonth;
                targetMinutesExact += calculated;

                if (daten[ind] != null)
                {
                    var workShift = daten[ind].GetWorkShift(ts_Schicht.First);
                    // A day whose first shift's account has NoRegularWorkingTime takes its target
                    // share back out, while its worked minutes still count.
                    if (workShift.ShiftType != null && workShift.ShiftType.TimeAccount.NoRegularWorkingTime)
                    {
                        targetMinutesExact -= calculated;
                    }

                    actualMinutesExact += daten[ind].TotalWorkingMinutes;
                }
                ind++;
            }

            // Rounding happens once at the end, so fractional daily shares are kept; Math.Round
            // rounds halves to even by default.
            return new ValueTuple<int, int>((int)Math.Round(targetMinutesExact, 0), (int)Math.Round(actualMinutesExact, 0));
        }

        private void WorkTimePeriod()
        {
            // Prüfen ob TM und Zeitpunkt mit hinterlegtem Arbeitcyclus übereinstimmt. 
            ts_DataContractWorkingTimeModel model = m_contract.GetContractPersoWorkingCycle(m_AbrZeitraum.Start);
            // Without a working-time model, or with an invalid offset, no bonus is booked.
            if (model == null || !model.IsOffsetValid)
            {
                return;
            }

            // If IsWorkingTimePeriod rejects the accounting period for this cycle and offset,
            // nothing is booked.
            if (!IsWorkingTimePeriod(model.WorkingCycle, model.Offset, m_AbrZeitraum))
            {
                return;
            }

            // Running difference for the current cycle; it is reset after each cycle's last day.
            float diffZeiten = 0.0f;

            // The first cycle is the one found from the accounting period's start; its period
            // supplies End and OverlapsWith for the loop.
            var workShiftTimePeriod = WorkingTimeModelTools.GetFirstDayOfWorktimeModel(m_AbrZeitraum.Start, m_contractDeparment);

            for (int i = 0; i < m_daten.Length; i++)
            {
                var entry = m_daten[i];
                if (entry != null)
                {
                    // Erster Tag der folgenden Schicht, überschreitet das Ende der momentanen Schicht.
                    if (entry.Date > workShiftTimePeriod.End)
                    {
                        workShiftTimePeriod = WorkingTimeModelTools.GetFirstDayOfWorktimeModel(entry.Date, m_contractDeparment);
                    }

                    // A cycle that began before the accounting period still sums its earlier days
                    // from m_daten, so the whole cycle is judged once it ends.
                    if (workShiftTimePeriod.OverlapsWith(m_AbrZeitraum))
                    {
                        // Negative days lower the running total, so a cycle's overtime is net of
                        // under-time.
                        diffZeiten += entry.TotalWorkingMinutesWithPaidOffWorkingMinutes - entry.RegularWorkingTimeMinutes;

                        // Booked only on the cycle's last day, floored at zero; days at +60, −20
                        // and +30 book 70 on that day.
                        if (workShiftTimePeriod.End == entry.Date)
                        {
                            diffZeiten = Math.Max(0, diffZeiten);

                            // Eintrag am Ende der Schicht
                            m_ZulageProTag[i] = new RapportEntry(diffZeiten, entry.Date, m_zeitkonto.IsMinute);
                            m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);

                            diffZeiten = 0.0f;
                        }

                        // Stops at a cycle that runs past the end of the accounting period (the next
                        // month books it), or after the last day of the cycle that ends with it.
                        if (workShiftTimePeriod.End > m_AbrZeitraum.End || entry.Date >= m_AbrZeitraum.End)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Worked minutes including paid time off, minus the minutes of shifts on excluded
        /// accounts; 480 total with a 120-minute excluded shift gives 360.
        /// </summary>
        private int GetWorkingMinutes([NotNull] IDataDienstplanEintrag entry)
        {
            var minutes = entry.TotalWorkingMinutesWithPaidOffWorkingMinutes;
            if (m_overtimeBonusTimeAccountSettings.ExcludedTimeAccounts.Count > 0)
            {
                foreach (var shift in entry.GetWorkShifts())
                {
                    if (shift.TimeAccount != null && m_overtimeBonusTimeAccountSettings.ExcludedTimeAccounts.Contains(shift.TimeAccount))
                    {
                        minutes -= shift.WorkingMinutes;
                    }
                }
            }
            return minutes;
        }
    }
}
