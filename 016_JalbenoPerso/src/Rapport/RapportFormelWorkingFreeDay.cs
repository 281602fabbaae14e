/*
 * Declares a report formula that hands its account, periods, contract and day entries straight to
 * the RapportFormeln base constructor and adds no logic of its own.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelWorkingFreeDay : RapportFormeln
    {
        public RapportFormelWorkingFreeDay(ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, DataClasses.Personal.ts_DataContract contract, IDataDienstplanEintrag[] daten)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
        }
    }
}
