using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DienstplanManager
    {
        /// <summary>Whether the contract and its work area assignment of the row are both valid on the day.</summary>
        public bool IsMatchingContract(ts_DataContractDepartment contractPerso, DateTime date)
            => contractPerso != null && contractPerso.Period.ContainsDate(date) && (contractPerso.Contract?.Period.ContainsDate(date) ?? false);

        /// <summary>The loaded entries of the contract whose day meets the period (compared as the type says), by date.</summary>
        public IList<DutyDay> GetDutyRosterEntries(ts_DataContract contract, Zeitraum period, PeriodComparisonType comparisonType)
            => m_dutyRoster == null ? new List<DutyDay>()
                : m_dutyRoster.GetEintraege().Where(n => n.ContractId == contract.ContractId
                        && new Zeitraum(n.Date.Date, n.Date.Date.AddDays(1).AddTicks(-1)).OverlapsWith(period, comparisonType))
                    .OrderBy(n => n.Date).ToList();
    }
}
