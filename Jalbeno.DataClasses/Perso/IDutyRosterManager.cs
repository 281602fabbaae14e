using System;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The duty roster of a department over a period, as the roster rules and views see it.</summary>
    public interface IDutyRosterManager
    {
        ts_DataDepartment Department { get; }
        Zeitraum Period { get; }
        /// <summary>The Sunday the weekly formula sums start from.</summary>
        DateTime FormulaSunday { get; }
        /// <summary>The contracts of the loaded roster rows.</summary>
        IndexedDataClassList<ts_DataContract> Contracts { get; }
        /// <summary>The persons of those contracts.</summary>
        IndexedDataClassList<ts_DataPerson> Personen { get; }

        /// <summary>The rows of the roster, in their order.</summary>
        DutyRosterContractRow[] ContracralviVia { get; }

        IDutyRosterRow GetDutyRosterRow(ts_DataContractDepartment contractPerso);

        /// <summary>The contract's entry of the day, read from the database when it lies outside the loaded period.</summary>
        IDataDienstplanEintrag GetDienstplanEintragOutOfRange(ts_DataContract contract, DateTime date);
        /// <summary>The formulas of the sum columns, in column order.</summary>
        System.Collections.Generic.IList<Formulas.FormulaInstanz> Formulas { get; }
        /// <summary>The texts and looks of the day's cell (shifts, casts), short form.</summary>
        System.Collections.Generic.IList<Formulas.Interfaces.CellFormatAndText> GetShortCaption(bool issueWorkingMinutes, DutyDay entry);
        /// <summary>Whether the row's contract work area is valid on the day (else the cell is no contract cell).</summary>
        bool IsMatchingContract(ts_DataContractDepartment contractPerso, DateTime date);
        /// <summary>Loads the roster of the department for the period, roster type and users given.</summary>
        void LoadData(Zeitraum period, ts_DataRosterType art, DateTime startSumWeek, System.Collections.Generic.IList<Formulas.FormulaInstanz> shiftFormulas,
            System.Collections.Generic.IEnumerable<ts_DataContractDepartment> contracts = null, System.Collections.Generic.IEnumerable<ts_DataBonus> bonuses = null,
            Security.ts_DataUser userContext = null);
        /// <summary>Saves the entry (checked and calculated as the roster saves its entries).</summary>
        bool Save(DutyDay entry);
    }
}
