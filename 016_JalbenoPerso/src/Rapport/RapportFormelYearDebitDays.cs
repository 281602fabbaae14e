/*
 * Counts the days in the exact accounting period that are debited against a yearly target. A day
 * counts when it has working time on a listed presence account, or on any account if none are
 * listed, or carries the GetYearDebitHours formula. Each counted day gets a per-day entry of 1
 * while the monthly sum falls by one. Without settings no day is marked and the sum gets 0.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using System.Linq;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelYearDebitDays : RapportFormeln
    {
        [CanBeNull]
        private readonly YearDebitSettings m_settings;

        #region Formel #3011
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="timeaccount"></param>
        /// <param name="period"></param>
        /// <param name="exactAccountingPeriod"></param>
        /// <param name="contract"></param>
        /// <param name="alleEintrag"></param>
        public RapportFormelYearDebitDays(ts_DataTimeAccount timeaccount, Zeitraum period, Zeitraum exactAccountingPeriod, ts_DataContract contract,
            IDataDienstplanEintrag[] alleEintrag) : base(timeaccount, period, exactAccountingPeriod, contract, alleEintrag)
        {
            m_settings = timeaccount.GetTimeAccountTarifSettings<YearDebitSettings>(m_contract);
        }

        /// <summary>
        /// calculates the bonus
        /// </summary>
        /// <param name="dataCache"></param>
        public override void ComputeZulagen(System.Collections.Generic.Dictionary<string, object> dataCache)
        {
            var summe = 0;
            if (m_settings != null)
            {
                var presenceTimeAccounts = m_settings.PresenceTimeAccounts;
                for (int d = 0; d < m_ZulageProTag.Length; d++)
                {
                    IDataDienstplanEintrag data = m_daten[d];
                    if (data != null && m_AbrZeitraum.ContainsDate(data.Date))
                    {
                        if (data.HasArbeitszeit() ||
                            data.ContainsFormula(ts_DataTimeAccount.eFormula.GetYearDebitHours, false))
                        {
                            // A day with the GetYearDebitHours formula counts whatever the
                            // presence accounts are.
                            if (presenceTimeAccounts.Count == 0 ||
                                presenceTimeAccounts.Any(a => data.ContainsTimeAccount(a, true)) ||
                                data.ContainsFormula(ts_DataTimeAccount.eFormula.GetYearDebitHours, false))
                            {
                                m_ZulageProTag[d] = new RapportEntry(1, data.Date,
                                    m_zeitkonto.IsMinute);
                                // Per-day entries are positive but the sum is negative: 20 counted
                                // days give entries of 1 and a monthly sum of -20.
                                summe--;
                            }
                        }
                    }
                }
            }


            // Added even when no day counted or settings are missing.
            m_ZulageMoSumme.AddValue(summe);
        }
        #endregion Formel #3011
    }
}
