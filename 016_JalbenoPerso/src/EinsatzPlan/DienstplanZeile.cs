/*
 * Presents one contract's row of the duty matrix as a duty-roster row limited to a window of
 * NumDays columns that starts at m_startIndex. Indexing by int and enumeration are shifted by the
 * start index and stop after NumDays entries. Indexing by date reads the whole underlying row.
 * GetFormulaSum evaluates a configured formula for the contract and packs the result into a
 * SumItem. GetIndexOfDate maps a date back to a position inside the window.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// This is a struct, so setting IsStartOfSection or IsEndOfSection on a copy leaves the
    /// original unchanged.
    /// </summary>
    public struct DienstplanZeile : IDutyRosterRow
    {
        private readonly MatrixplanRow<ts_DataContract, DateTime, DutyDay> m_row;
        private readonly int m_startIndex;
        private readonly ts_DataContractDepartment m_persoContract;

        /// <summary>
        /// endOfWeek is only stored as SumSundayDate; length becomes NumDays, which bounds
        /// enumeration and the range check in GetIndexOfDate.
        /// </summary>
        public DienstplanZeile(ts_DataContractDepartment persoContract, MatrixplanRow<ts_DataContract, DateTime, DutyDay> row, DateTime endOfWeek, int startIndex, int length)
            : this()
        {
            m_row = row;
            m_persoContract = persoContract;
            SumSundayDate = endOfWeek;
            m_startIndex = startIndex;
            NumDays = length;
        }

        public ts_DataContract Contract => m_row.RowKey;

        public ts_DataContractDepartment ContractPerso => m_persoContract;

        public int NumDays { get; }

        [CanBeNull]
        public DutyDay this[DateTime Date] => m_row.GetData(Date);

        /// <summary>
        /// The row counts as empty when every day in the window is null or reports IsEmpty, and
        /// also when the window has zero days.
        /// </summary>
        public bool IsEmpty => !this.Any(n => n != null && n.IsEmpty == false);

        /// <summary>
        /// Indexes relative to the window: with a start index of 7, this[0] returns entry 7 of the
        /// underlying row.
        /// </summary>
        [CanBeNull]
        public DutyDay this[int i] => m_row.GetDataByIndex(i + m_startIndex);

        public SumItem GetFormulaSum(FormulaInstanz configuration)
        {
            // Cast formulas receive the raw contract and every other formula receives a
            // ShiftEntryFormulaValueModel. Sum-item formulas are switched back to the value model
            // whatever branch ran, and they build their SumItem themselves.
            object vm = null;
            if (configuration.Formula is ICastFormula)
            {
                vm = Contract;
            }
            else
            {
                vm = new ShiftEntryFormulaValueModel(Contract);
            }

            if (configuration.Formula is IShiftEntrySumItemFormulaBase)
            {
                vm = new ShiftEntryFormulaValueModel(Contract);
            }

            if (configuration.Formula is IShiftEntrySumItemFormulaBase shiftFormula)
            {
                return shiftFormula.GetSumItem((ShiftEntryFormulaValueModel)vm);
            }

            SumItem sumItem = new SumItem
            {
                BackAndForeColor = configuration.Formula.GetFormat(vm, configuration.FormulaConfiguration.FormulaParameter),
                Caption = configuration.FormulaConfiguration.Code,
                Info = configuration.Formula.InformationText(vm)
            };
            // Only ShiftEntryFormulaBase formulas copy a Period onto the item.
            if (configuration.Formula is ShiftEntryFormulaBase shiftEntryFormulaBase)
            {
                sumItem.Period = shiftEntryFormulaBase.Period;
            }

            var value = configuration.Formula.GetValue(vm);
            if(value is string s)
            {
                sumItem.SumText = s;
            }
            else
            {
                sumItem.Sum = Convert.ToDouble(value);

            }

            return sumItem;
        }


        public int GetIndexOfDate(DateTime dateTime)
        {
            // The upper bound is StartDate plus NumDays, one day past the window. With 7 days
            // starting on a Monday, the next Monday passes this check and yields 7, provided the
            // row has that column.
            if (dateTime < StartDate || dateTime > StartDate.AddDays(NumDays))
            {
                return -1;
            }

            return m_row.GetColumnIndex(dateTime) - m_startIndex;
        }

        public DateTime SumSundayDate { get; }

        /// <summary>
        /// ElementAt throws if m_startIndex lies beyond the row's column keys.
        /// </summary>
        public DateTime StartDate => m_row.ColumnKeys.ElementAt(m_startIndex);

        public bool IsStartOfSection { get; set; }

        public bool IsEndOfSection { get; set; }

        public IEnumerator<DutyDay> GetEnumerator()
        {
            // Skips to the start index, then stops after NumDays items, or earlier if the row runs
            // out.
            var count = 0;
            foreach (var item in m_row.Skip(m_startIndex))
            {
                if (count == NumDays)
                {
                    break;
                }

                yield return item;

                count++;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
