using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The days of one contract's roster row over the shown period; a day without an entry is null.</summary>
    public interface IDutyRosterRow : IEnumerable<DutyDay>
    {
        ts_DataContractDepartment ContractPerso { get; }
        int NumDays { get; }
        /// <summary>Whether no day of the row has an entry with content.</summary>
        bool IsEmpty { get; }
        DutyDay this[DateTime date] { get; }
        /// <summary>The day at the index from the row's first shown day.</summary>
        DutyDay this[int index] { get; }
        int GetIndexOfDate(DateTime date);
        /// <summary>The row's sum cell of the formula.</summary>
        SumItem GetFormulaSum(Formulas.FormulaInstanz configuration);
    }
}
