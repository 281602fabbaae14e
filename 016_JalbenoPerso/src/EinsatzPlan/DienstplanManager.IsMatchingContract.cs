using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DienstplanManager
    {
        /// <summary>Whether the contract and its work area assignment of the row are both valid on the day.</summary>
        public bool IsMatchingContract(ts_DataContractDepartment contractPerso, DateTime date)
            => contractPerso != null && contractPerso.Period.ContainsDate(date) && (contractPerso.Contract?.Period.ContainsDate(date) ?? false);
    }
}
