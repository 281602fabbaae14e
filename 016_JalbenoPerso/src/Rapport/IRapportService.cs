using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>Calculates the value a report column's formula gives each contract over a period, from the given duty days.</summary>
    public interface IRapportService
    {
        Zeitraum Period { get; set; }
        ts_DataDepartment Department { get; set; }
        IDictionary<ts_DataContract, DutyDay[]> ContractEntries { get; set; }
        ts_DataRosterType ShiftEntryType { get; set; }

        IDictionary<int, double> CalculateOutputValues(IFormulaOutputSettings settings);
    }
}
