/*
 * Presents one row of a Matrixplan as a live view by row index. Single reads, copies and
 * enumeration all go through the plan, so they reflect its current cells and its current column
 * count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Matrix
{
    /// <summary>One row of a <see cref="Matrixplan{TRow,TCol,T}"/>: its cells in column order.</summary>
    public class MatrixplanRow<TRow, TCol, T> : IEnumerable<T>
    {
        private readonly Matrixplan<TRow, TCol, T> m_plan;
        private readonly int m_rowIndex;

        public MatrixplanRow(Matrixplan<TRow, TCol, T> plan, int rowIndex)
        {
            m_plan = plan;
            m_rowIndex = rowIndex;
        }

        public TRow RowKey => m_plan.GetRowKeyByIndex(m_rowIndex);

        public ICollection<TCol> ColumnKeys => m_plan.ColumnKeys;

        public int NumColumns => m_plan.NumColumns;

        /// <summary>
        /// Gives -1 for an unknown or null column, mirroring the plan's ContainsColumn.
        /// </summary>
        public int GetColumnIndex(TCol column) => m_plan.ContainsColumn(column, out var index) ? index : -1;

        public T GetData(TCol column) => m_plan.ContainsColumn(column, out var index) ? GetDataByIndex(index) : default;

        public T GetDataByIndex(int colIndex) => m_plan.GetDataByIndex(m_rowIndex, colIndex);

        /// <summary>
        /// Returns a new array, so changing it does not touch the plan. A row never written gives
        /// an array of defaults.
        /// </summary>
        public T[] GetRawData() => m_plan.GetRawRowData(m_rowIndex, 0, NumColumns - 1);

        /// <summary>The cells from column index <paramref name="start"/> to <paramref name="end"/>, both included.</summary>
        public T[] GetRawDataRange(int start, int end) => m_plan.GetRawRowData(m_rowIndex, start, end);

        public IEnumerable<T> Skip(int count) => Enumerable.Skip(this, count);

        public IEnumerable<T> Where(Func<T, bool> predicate) => Enumerable.Where(this, predicate);

        public int Count(Func<T, bool> predicate) => Enumerable.Count(this, predicate);

        public IEnumerator<T> GetEnumerator()
        {
            for (var c = 0; c < NumColumns; c++) yield return GetDataByIndex(c);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
