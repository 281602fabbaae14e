using System;

namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>What a time account formula computes for a duty roster entry, and how its report column shows it.</summary>
    public interface IFormulaInformation
    {
        ts_DataTimeAccount.eFormula FormulaId { get; }

        /// <summary>The type of the report column's formula settings (null: the formula has none).</summary>
        Type ReportColumnSettingsType { get; }

        /// <summary>The entry's value: a double, or a list of cost unit values.</summary>
        object GetValue(IDataDienstplanEintrag entry, ts_DataTimeAccount timeAccount, object reportColumnSettings);

        /// <summary>Whether the report column with these settings shows a sum.</summary>
        bool ShowSum(object reportColumnSettings);
    }
}
