/*
 * Holds the duty days of a period as a grid, with a row per contract and a column per day, backed
 * by a Zeitplan. Entries are read and written by contract and date, and rows are addressed by
 * index. GetEintraege walks the grid cell by cell.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class DutyRoster
    {
        /// <summary>
        /// The grid itself; the contracts passed to the constructor fix its rows, and the period
        /// fixes its columns.
        /// </summary>
        private readonly Zeitplan<ts_DataContract, DutyDay> m_data;

        public DutyRoster(Zeitraum period, IEnumerable<ts_DataContract> contracts)
        {
            m_data = new Zeitplan<ts_DataContract, DutyDay>(period, contracts);
        }

        /// <summary>The contract's entry of the day; null when there is none or the day or contract is not in the roster.</summary>
        [CanBeNull]
        public DutyDay GetEintrag(ts_DataContract contract, DateTime date) => m_data.GetData(contract, date.Date);

        public void AddEintrag(DutyDay entry) => SetEntry(entry);

        /// <summary>Sets the contract's entries; entries outside the roster's period are left out.</summary>
        public void AddEintraege(ts_DataContract contract, IEnumerable<DutyDay> entries)
        {
            foreach (var entry in entries)
                m_data.TrySetData(contract, entry.Date.Date, entry);
        }

        /// <summary>Empties the contract's row.</summary>
        public void DeleteEintraege(ts_DataContract contract)
        {
            foreach (var day in Period.Days)
                m_data.TrySetData(contract, day, null);
        }

        public Zeitraum Period
        {
            get { return m_data.Period; }
        }

        public void AddRange(IEnumerable<DutyDay> entries)
        {
            foreach (var entry in entries)
            {
                // Unlike AddEintraege, this uses SetData with each entry's own contract and its
                // Date as stored, without taking .Date.
                m_data.SetData(entry.Contract, entry.Date, entry);
            }
        }

        public void SetEntry(DutyDay entry)
        {
            m_data.SetData(entry.Contract, entry.Date, entry);
        }

        [ItemNotNull]
        public IEnumerable<DutyDay> GetEintraege()
        {
            // Yields entries contract by contract, and within a contract day by day; empty cells
            // are skipped.
            for (int r = 0; r < m_data.NumRows; r++)
            {
                for (int c = 0; c < m_data.NumColumns; c++)
                {
                    var value = m_data.GetDataByIndex(r, c);
                    if (value != null)
                    {
                        yield return value;
                    }
                }
            }
        }

        [ItemCanBeNull]
        public DutyDay[] GetEintraege(DateTime date)
        {
            // One element per contract row for that day, where rows without an entry may be null.
            return m_data.GetColumnData(date.Date);
        }

        public bool ContainsDay(DateTime day)
        {
            return Period.ContainsDate(day);
        }

        public MatrixplanRow<ts_DataContract, DateTime, DutyDay> GetRow(ts_DataContract contracts)
        {
            return m_data.GetRow(contracts);
        }

        public MatrixplanColumn<ts_DataContract, DateTime, DutyDay> GetColumn(DateTime date)
        {
            return m_data.GetColumn(date);
        }

        /// <summary>
        /// The same row indexes that GetEintraege walks in order.
        /// </summary>
        public ts_DataContract GetContract(int rowIndex)
        {
            return m_data.GetRowKeyByIndex(rowIndex);
        }
    }
}
