/*
 * Declares a report formula that hands its account, periods, contract and day entries straight to
 * the RapportFormeln base constructor and adds no logic of its own.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelFreeDaysInMonth : RapportFormeln
    {
        public RapportFormelFreeDaysInMonth(ts_DataTimeAccount account, Zeitraum period, Zeitraum exactAccountingPeriod, DataClasses.Personal.ts_DataContract contract, IDataDienstplanEintrag[] daten)
            : base(account, period, exactAccountingPeriod, contract, daten)
        {
        }
    }
}
