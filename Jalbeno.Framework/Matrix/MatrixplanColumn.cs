/*
 * Presents one column of a Matrixplan as a live view: every read goes back to the plan by column
 * index. Writes made to the plan after the view was created are therefore seen. Enumeration walks
 * the row indices in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Matrix
{
    /// <summary>One column of a <see cref="Matrixplan{TRow,TCol,T}"/>: its cells in row order.</summary>
    public class MatrixplanColumn<TRow, TCol, T> : IEnumerable<T>
    {
        private readonly Matrixplan<TRow, TCol, T> m_plan;
        private readonly int m_colIndex;

        public MatrixplanColumn(Matrixplan<TRow, TCol, T> plan, int colIndex)
        {
            m_plan = plan;
            m_colIndex = colIndex;
        }

        public TCol ColumnKey => m_plan.GetColumnKeyByIndex(m_colIndex);

        public ICollection<TRow> RowKeys => m_plan.RowKeys;

        public int NumRows => m_plan.NumRows;

        /// <summary>
        /// An unknown row gives default(T) instead of throwing, unlike GetDataByIndex with a bad
        /// index.
        /// </summary>
        public T GetData(TRow row) => m_plan.ContainsRow(row, out var index) ? GetDataByIndex(index) : default;

        public T GetDataByIndex(int rowIndex) => m_plan.GetDataByIndex(rowIndex, m_colIndex);

        public T[] GetRawData()
        {
            var result = new T[NumRows];
            for (var r = 0; r < NumRows; r++) result[r] = GetDataByIndex(r);
            return result;
        }

        /// <summary>
        /// These instance methods are chosen over the LINQ extension methods in calls on this type,
        /// and they simply forward to Enumerable over this enumerator.
        /// </summary>
        public IEnumerable<T> Skip(int count) => Enumerable.Skip(this, count);

        public IEnumerable<T> Where(Func<T, bool> predicate) => Enumerable.Where(this, predicate);

        public int Count(Func<T, bool> predicate) => Enumerable.Count(this, predicate);

        public IEnumerator<T> GetEnumerator()
        {
            for (var r = 0; r < NumRows; r++) yield return GetDataByIndex(r);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
