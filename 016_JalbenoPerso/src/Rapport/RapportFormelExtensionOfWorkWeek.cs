/*
 * Pays a percentage bonus on chosen days of a work run that lasts long enough and is followed by
 * free days. ComputeZulagen walks the days in order, tracking where the current work run starts
 * and the first and last free day after it, and passes each finished run to CalcBonus. CalcBonus
 * picks one bonus tier by the length of the free stretch and writes per-day entries, adding to the
 * monthly sum only days inside the exact accounting period.
 */
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelExtensionOfWorkWeek : RapportFormeln
    {
        /// <summary>
        /// Tariff settings for this account and contract; when null ComputeZulagen returns at once,
        /// so CalcBonus, which reads them without a check, is not reached.
        /// </summary>
        [CanBeNull]
        private readonly ExtensionOfWorkWeekSettings m_exOfWW;

        #region Formel #3029
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="zeittkonto"></param>
        /// <param name="period"></param>
        /// <param name="exactAccountingPeriod"></param>
        /// <param name="contract"></param>
        /// <param name="daten"></param>
        public RapportFormelExtensionOfWorkWeek(ts_DataTimeAccount zeittkonto, Zeitraum period, Zeitraum exactAccountingPeriod, ts_DataContract contract, IDataDienstplanEintrag[] daten) : base(zeittkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_exOfWW = zeittkonto.GetTimeAccountTarifSettings<ExtensionOfWorkWeekSettings>(contract);
        }

        /// <summary>
        /// calculates the bonus
        /// </summary>
        /// <param name="dataCache"></param>
        public override void ComputeZulagen(System.Collections.Generic.Dictionary<string, object> dataCache)
        {
            if (m_exOfWW == null)
            {
                return;
            }

            // Indices into m_daten, -1 meaning unset: firstWorkday starts the current work run,
            // firsFreeDay and lastFreeday bound the free days after it.
            int firstWorkday = -1;
            int firsFreeDay = -1;
            int lastFreeday = -1;
            for (int i = 0; i < m_daten.Length; ++i)
            {
                // A day without an entry ends the run; a free stretch already found is paid before
                // all markers reset.
                if (m_daten[i] == null)
                {
                    if (lastFreeday > -1)
                    {
                        CalcBonus(lastFreeday, firsFreeDay, firstWorkday);
                    }
                    firstWorkday = -1;
                    firsFreeDay = -1;
                    lastFreeday = -1;
                    continue;
                }

                // A working day after a qualifying free stretch pays that run and starts a new one
                // at this day.
                if (m_daten[i].HasArbeitszeit() && lastFreeday > -1)
                {
                    CalcBonus(lastFreeday, firsFreeDay, firstWorkday);
                    firstWorkday = i;
                    firsFreeDay = -1;
                    lastFreeday = -1;
                }

                if (m_daten[i].HasArbeitszeit())
                {
                    if (firstWorkday == -1)
                    {
                        firstWorkday = i;
                    }
                }
                else
                {
                    if (firstWorkday > -1)
                    {
                        // The first free day qualifies only after more than AfterWorkDays days of
                        // the run: with AfterWorkDays 5, work on days 0 to 5 and free on day 6
                        // gives 6 > 5; work on days 0 to 4 gives 5 > 5, false, and the run is
                        // dropped.
                        if (i - firstWorkday > m_exOfWW.AfterWorkDays)
                        {
                            if (firsFreeDay == -1)
                            {
                                firsFreeDay = i;
                                lastFreeday = i;
                            }
                            else
                            {
                                lastFreeday = i;
                            }
                        }
                        else
                        {
                            firstWorkday = -1;
                            firsFreeDay = -1;
                            lastFreeday = -1;
                        }
                    }
                }
            }

            // Evaluates the run still open when the scan ends.
            CalcBonus(lastFreeday, firsFreeDay, firstWorkday);
        }
        #endregion Formel #3029

        private void CalcBonus(int lastFreeday, int firsFreeDay, int firstWorkday)
        {
            // Example: firstWorkday 3, firsFreeDay 9, lastFreeday 10 give freeDaysLen 2 and
            // workDaysLen 6, the work days before the first free day.
            int freeDaysLen = lastFreeday - firsFreeDay + 1;
            int workDaysLen = firsFreeDay - 1 - firstWorkday + 1;
            // Tiers are tried from most days off down; the first that fits the free stretch pays
            // and the return ends the search, so at most one tier applies.
            foreach (ExtensionOfWorkWeekDaysOff daysOff in m_exOfWW.Bonus.OrderByDescending(n=>n.DaysOff))
            {
                if (freeDaysLen >= daysOff.DaysOff)
                {
                    foreach (BonusOfDayExtensionOfWorkWeek bonusOfDay in daysOff.Bonus)
                    {
                        // WorkDay is a 1-based position in the run; positions past workDaysLen are
                        // skipped.
                        int i = firstWorkday + bonusOfDay.WorkDay - 1;
                        if (bonusOfDay.WorkDay <= workDaysLen)
                        {
                            if (m_daten[i] != null)
                            {
                                // Multiplier is a percentage of the day's working minutes: 25 on
                                // 480 minutes gives 120.
                                float value = ((bonusOfDay.Multiplier *
                                                m_daten[i]
                                                    .WorkingMinutes) /
                                               100f);
                                m_ZulageProTag[firstWorkday +
                                               bonusOfDay.WorkDay - 1] =
                                    new RapportEntry(value, m_daten[i].Date,
                                        m_zeitkonto.IsMinute);
                                if (m_AbrZeitraum.ContainsDate(m_daten[i].Date))
                                {
                                    m_ZulageMoSumme.AddCostUnitValues(
                                        m_ZulageProTag[
                                            firstWorkday + bonusOfDay.WorkDay -
                                            1], 1);
                                }
                            }
                        }
                    }

                    return;
                }
            }
        }
    }
}
