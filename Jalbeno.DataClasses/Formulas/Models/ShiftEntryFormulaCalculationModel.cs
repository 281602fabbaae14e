using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas.Models
{
    /// <summary>What a shift-entry formula is calculated over: the roster days of each contract of a department in a period.</summary>
    public class ShiftEntryFormulaCalculationModel
    {
        public ShiftEntryFormulaCalculationModel(Zeitraum period, ts_DataRosterType rosterType, IDictionary<ts_DataContract, DutyDay[]> contractsWithEntries, ts_DataDepartment department, ts_DataUser userContext)
        {
            Period = period;
            RosterType = rosterType;
            ContractsWithEntries = contractsWithEntries;
            Department = department;
            UserContext = userContext;
        }

        public Zeitraum Period { get; }
        public ts_DataRosterType RosterType { get; }
        /// <summary>The days of the period per contract; a day without roster row is null.</summary>
        public IDictionary<ts_DataContract, DutyDay[]> ContractsWithEntries { get; }
        public ts_DataDepartment Department { get; }
        public ts_DataUser UserContext { get; }
    }
}
