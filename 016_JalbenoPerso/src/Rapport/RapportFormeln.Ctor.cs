using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public abstract partial class RapportFormeln
    {
        /// <summary>
        /// daten holds one entry (or null) per day of the period, from its start. The day and week results start empty,
        /// the month sum at 0 for the accounting period; department and tariff parameters are those of the contract.
        /// </summary>
        protected RapportFormeln(ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, ts_DataContract contract, IDataDienstplanEintrag[] daten)
        {
            m_zeitkonto = zeitkonto;
            m_Zeitraum = period;
            m_AbrZeitraum = exactAccountingPeriod;
            m_contract = contract;
            m_daten = daten ?? new IDataDienstplanEintrag[0];
            m_ZulageProTag = new RapportEntry[m_daten.Length];
            m_Wochen = period.IsEmpty ? 0 : period.GetOverlapWeeks();
            m_ZulageProWoche = new double[m_Wochen];
            m_ZulageMoSumme = new RapportEntry(0, exactAccountingPeriod, zeitkonto != null && zeitkonto.IsMinute);
            m_contractDeparment = contract?.GetContractDepartment(period);
            m_parameter = contract?.ContractType?.PersoParameter;
        }

        /// <summary>The date of the day index into m_daten (days counted from the period start).</summary>
        protected System.DateTime GetDateByIndexTime(int index) => m_Zeitraum.Start.Date.AddDays(index);
    }
}
