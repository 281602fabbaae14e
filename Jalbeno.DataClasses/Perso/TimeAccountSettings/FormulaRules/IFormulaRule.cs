using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>A rule of the extra-time-by-rules formula: writes its outputs for the entries into the calculation matrix.</summary>
    public interface IFormulaRule
    {
        void Configure(FormulaRuleConfiguration configuration);

        void Calculate(ts_DataContract contract, Matrixplan<IDataDienstplanEintrag, string, double> matrix,
            List<Tuple<IDataDienstplanEintrag, IDataDienstplanEintrag, DistributableDutyEntry>> entries,
            int taxSpan, double monthBonus, List<int> excludedTimeAccounts, Zeitraum period);
    }
}
