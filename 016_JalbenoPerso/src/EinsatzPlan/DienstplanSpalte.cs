/*
 * Wraps one date column of a contract-by-date matrix of DutyDay entries. The date, the row
 * contracts, the raw data, lookups by contract or by position, and enumeration all pass straight
 * through to the wrapped MatrixplanColumn.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DienstplanSpalte : IEnumerable<DutyDay>
    {
        private MatrixplanColumn<ts_DataContract, DateTime, DutyDay> m_column;

        public DateTime Date => m_column.ColumnKey;

        public ICollection<ts_DataContract> Contracts => m_column.RowKeys;

        public DutyDay[] GetRawData()
        {
            return m_column.GetRawData();
        }

        public DutyDay this[ts_DataContract contracts] => m_column.GetData(contracts);

        /// <summary>
        /// The position is the raw column index, with no start offset of the kind DienstplanZeile
        /// applies.
        /// </summary>
        public DutyDay this[int i] => m_column.GetDataByIndex(i);

        public IEnumerator<DutyDay> GetEnumerator()
        {
            return m_column.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
