/*
 * Report formula whose ComputeZulagen override is empty, so calling it adds nothing to the
 * allowance values; the constructor only hands the time account, both periods, the contract and
 * the roster entries to RapportFormeln.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using System.Collections.Generic;

namespace Jalbeno.Perso.Rapport.Formulas
{
    public class DebitHoursReportFormula : RapportFormeln
    {

        public DebitHoursReportFormula([NotNull] ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, [NotNull] ts_DataContract contract, [NotNull] IDataDienstplanEintrag[] daten)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
        }

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
        }
    }
}
