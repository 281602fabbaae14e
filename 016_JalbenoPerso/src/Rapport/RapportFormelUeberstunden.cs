/*
 * Loads the overtime settings of the time account and, in ComputeZulagen, dispatches by overtime
 * type. Daily overtime is evaluated week by week when the account uses month-week periods, and day
 * by day otherwise. The 4.348 mode runs the monthly calculation. MoSoll exposes m_soll as it
 * stands.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelUeberstunden : RapportFormeln
    {
        /// <summary>
        /// 4.348 is the average number of weeks in a month (365.25 / 7 / 12).
        /// </summary>
        public const double WEEKS_IN_MONTH_FACTOR = 4.348;
        private readonly OvertimeTimeAccountSettings m_overtimeTimeAccountSettings;
        private int m_soll;

        public RapportFormelUeberstunden(ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, DataClasses.Personal.ts_DataContract contract, IDataDienstplanEintrag[] daten)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_overtimeTimeAccountSettings = (OvertimeTimeAccountSettings)m_contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(m_zeitkonto);
        }

        public int MoSoll { get { return m_soll; } }

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
            // Overtime types other than Daily and Monthly4_348 match no case, so nothing is
            // computed.
            switch (m_overtimeTimeAccountSettings.OvertimeType)
            {
                case OvertimeTypes.Daily:
                    if (m_zeitkonto.IsMonthWeekPeriod)
                        Week(m_overtimeTimeAccountSettings.PrintDailyValues, m_overtimeTimeAccountSettings.OnlyDaysWithWorkingTime);
                    else
                        Daily(m_overtimeTimeAccountSettings.PrintDailyValues, m_overtimeTimeAccountSettings.OnlyDaysWithWorkingTime, m_overtimeTimeAccountSettings.PrintWeeklyValues);

                    break;

                case OvertimeTypes.Monthly4_348:
                    Monthly4_348();
                    break;
            }
        }
    }
}
