/*
 * Computes an over-service allowance for a report. When the time account's settings are
 * OverServiceFormulaSettings, the WorkloadDataCalculator resolved from the dependency container
 * runs over the contract, the roster entries and the accounting period, and its OverService value
 * is added to the monthly sum.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast.WorkloadReport;
using System.Collections.Generic;
using Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Perso.Rapport.Formulas
{
    public class OverServiceFormula : RapportFormeln
    {
        public OverServiceFormula(ts_DataTimeAccount zeitkonto, Framework.Tools.Zeitraum period, Framework.Tools.Zeitraum exactAccountingPeriod, ts_DataContract contract, IDataDienstplanEintrag[] daten)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
        }

        public override void ComputeZulagen(Dictionary<string, object>  dataCache)
        {
            var settings = m_zeitkonto.Settings as OverServiceFormulaSettings;
            if (settings == null)
                return;

            // A result without a value leaves the monthly sum unchanged, and settings of any other
            // type return before this call.
            var overService = Dependency.Resolve<WorkloadDataCalculator>().Calculate(settings, m_contract, m_daten, m_AbrZeitraum);
            if (overService.HasValue)
                m_ZulageMoSumme.AddValue(overService.Value.OverService);
        }
    }
}
