using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelRHours : RapportFormeln
    {
        #region Formel #3032
        /// <summary>
        /// Initializes a new instance of RapportFormelRHours
        /// </summary>
        /// <param name="timeAccount"></param>
        /// <param name="period"></param>
        /// <param name="exactAccountingPeriod"></param>
        /// <param name="contract"></param>
        /// <param name="alleEintrag"></param>
        public RapportFormelRHours(ts_DataTimeAccount timeAccount, Zeitraum period, Zeitraum exactAccountingPeriod, ts_DataContract contract, IDataDienstplanEintrag[] alleEintrag) : base(timeAccount, period, exactAccountingPeriod, contract, alleEintrag)
        {
        }

        /// <param name="dataCache"></param>
        public override void ComputeZulagen(System.Collections.Generic.Dictionary<string, object> dataCache)
        {
            for (int d = 0; d < m_ZulageProTag.Length; d++)
            {
                IDataDienstplanEintrag data = m_daten[d];
                // The formula check does not depend on the day, so when it fails no day gets an
                // entry. Zero-minute days are skipped.
                if (data != null && data.ContainsTimeAccount(m_zeitkonto, true) && m_zeitkonto.Formula == ts_DataTimeAccount.eFormula.RequestHours && data.WorkingMinutes != 0)
                {
                    // The day's working minutes are reported unchanged; only days inside the exact
                    // accounting period count to the monthly sum.
                    m_ZulageProTag[d] = new RapportEntry(data.WorkingMinutes, data.Date, m_zeitkonto.IsMinute);
                    if (m_AbrZeitraum.ContainsDate(data.Date))
                    {
                        m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[d], 1);
                    }
                }
            }
        }
        #endregion Formel #3032
    }
}
