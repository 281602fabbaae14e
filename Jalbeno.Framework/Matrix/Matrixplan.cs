/*
 * Stores a two-key grid as positions. Each key list and its dictionary map between a key and its
 * index in insertion order. Cells live in per-row arrays that are created only when a row is first
 * written. All key-based reads and writes resolve keys to indices through ContainsRow and
 * ContainsColumn, then go through the index-based methods. The column members are virtual so a
 * subclass can compute columns instead of storing them, as Zeitplan does with dates. MatrixplanRow
 * and MatrixplanColumn read through these methods rather than copying.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Matrix
{
    /// <summary>
    /// A grid of values addressed by a row key and a column key. Cells not set hold default(T);
    /// reading a cell of an unknown key gives default(T) too, while setting one throws.
    /// </summary>
    public class Matrixplan<TRow, TCol, T>
    {
        private readonly List<TRow> m_rowKeys = new List<TRow>();
        /// <summary>
        /// Key to position. m_rowKeys gives position to key, and both must stay in step for the
        /// indices to match.
        /// </summary>
        private readonly Dictionary<TRow, int> m_rowIndex = new Dictionary<TRow, int>();
        private readonly List<TCol> m_columnKeys = new List<TCol>();
        private readonly Dictionary<TCol, int> m_columnIndex = new Dictionary<TCol, int>();
        /// <summary>
        /// A missing entry means every cell of that row is default(T). Reads never create an entry,
        /// and only SetDataByIndex does.
        /// </summary>
        private readonly Dictionary<int, T[]> m_rows = new Dictionary<int, T[]>();

        /// <summary>
        /// Lets a subclass supply its columns through the virtual members and add rows later with
        /// AddRowKeys.
        /// </summary>
        protected Matrixplan()
        {
        }

        public Matrixplan(IEnumerable<TRow> rowKeys, IEnumerable<TCol> columnKeys)
        {
            AddRowKeys(rowKeys);
            foreach (var key in columnKeys ?? Enumerable.Empty<TCol>())
            {
                // Null keys and duplicates are skipped, and the first occurrence keeps its
                // position. For example, keys a, b, a, null give a = 0 and b = 1.
                if (key == null || m_columnIndex.ContainsKey(key)) continue;
                m_columnIndex.Add(key, m_columnKeys.Count);
                m_columnKeys.Add(key);
            }
        }

        protected void AddRowKeys(IEnumerable<TRow> rowKeys)
        {
            foreach (var key in rowKeys ?? Enumerable.Empty<TRow>())
            {
                if (key == null || m_rowIndex.ContainsKey(key)) continue;
                m_rowIndex.Add(key, m_rowKeys.Count);
                m_rowKeys.Add(key);
            }
        }

        /// <summary>
        /// Subclasses that override these members and ContainsColumn make m_columnKeys and
        /// m_columnIndex go unused.
        /// </summary>
        public virtual ICollection<TRow> RowKeys => m_rowKeys;

        public virtual ICollection<TCol> ColumnKeys => m_columnKeys;

        public int NumRows => m_rowKeys.Count;

        public virtual int NumColumns => ColumnKeys.Count;

        public T this[TRow row, TCol column]
        {
            get => GetData(row, column);
            set => SetData(row, column, value);
        }

        public virtual bool ContainsRow(TRow row, out int rowIndex)
        {
            // The null check is needed because Dictionary throws on a null key.
            if (row != null && m_rowIndex.TryGetValue(row, out rowIndex)) return true;
            rowIndex = -1;
            return false;
        }

        public bool ContainsRow(TRow row) => ContainsRow(row, out _);

        public virtual bool ContainsColumn(TCol column, out int colIndex)
        {
            if (column != null && m_columnIndex.TryGetValue(column, out colIndex)) return true;
            colIndex = -1;
            return false;
        }

        public virtual bool ContainsColumn(TCol column) => ContainsColumn(column, out _);

        public TRow GetRowKeyByIndex(int rowIndex) => m_rowKeys[rowIndex];

        public virtual TCol GetColumnKeyByIndex(int colIndex) => m_columnKeys[colIndex];

        public T GetData(TRow row, TCol column)
        {
            TryGetData(row, column, out var data);
            return data;
        }

        public bool TryGetData(TRow row, TCol column, out T data)
        {
            // Unknown keys give default(T) and false, which is why the GetData indexer never
            // throws for a missing row or column.
            if (ContainsRow(row, out var r) && ContainsColumn(column, out var c))
            {
                data = GetDataByIndex(r, c);
                return true;
            }

            data = default;
            return false;
        }

        public T GetDataByIndex(int rowIndex, int colIndex)
        {
            // Index bounds come from NumColumns and NumRows. A row with no array yet reads as
            // default(T).
            if (colIndex < 0 || colIndex >= NumColumns) throw new ArgumentOutOfRangeException(nameof(colIndex));
            if (rowIndex < 0 || rowIndex >= NumRows) throw new ArgumentOutOfRangeException(nameof(rowIndex));
            return m_rows.TryGetValue(rowIndex, out var values) ? values[colIndex] : default;
        }

        public void SetData(TRow row, TCol column, T data)
        {
            if (!TrySetData(row, column, data))
                throw new ArgumentException($"The matrix has no cell for row '{row}' and column '{column}'.");
        }

        public bool TrySetData(TRow row, TCol column, T data)
        {
            if (!ContainsRow(row, out var r) || !ContainsColumn(column, out var c)) return false;
            SetDataByIndex(r, c, data);
            return true;
        }

        public void SetDataByIndex(int rowIndex, int colIndex, T data)
        {
            if (colIndex < 0 || colIndex >= NumColumns) throw new ArgumentOutOfRangeException(nameof(colIndex));
            if (rowIndex < 0 || rowIndex >= NumRows) throw new ArgumentOutOfRangeException(nameof(rowIndex));
            if (!m_rows.TryGetValue(rowIndex, out var values))
            {
                // The row array is sized from NumColumns at the moment of the first write to that
                // row.
                values = new T[NumColumns];
                m_rows.Add(rowIndex, values);
            }

            values[colIndex] = data;
        }

        public void DeleteData(TRow row, TCol column)
        {
            // Unknown keys are ignored silently, because the Try variant's result is discarded.
            TrySetData(row, column, default);
        }

        /// <summary>Empties every cell; the keys stay.</summary>
        public void Clear()
        {
            m_rows.Clear();
        }

        /// <summary>Empties every cell of a column.</summary>
        public void DeleteColumnData(TCol column)
        {
            if (!ContainsColumn(column, out var c)) return;
            // Only rows that have an array need clearing, since the others already read as
            // default(T).
            foreach (var values in m_rows.Values) values[c] = default;
        }

        public T[] GetRowData(TRow row)
        {
            // With zero columns, end becomes -1, so the range has length 0 and an empty array
            // results.
            return ContainsRow(row, out var r) ? GetRawRowData(r, 0, NumColumns - 1) : new T[0];
        }

        public T[] GetColumnData(TCol column)
        {
            if (!ContainsColumn(column, out var c)) return new T[0];
            var result = new T[NumRows];
            for (var r = 0; r < NumRows; r++) result[r] = GetDataByIndex(r, c);
            return result;
        }

        /// <summary>The cells of a row from <paramref name="start"/> to <paramref name="end"/>, both included.</summary>
        internal T[] GetRawRowData(int rowIndex, int start, int end)
        {
            // The length is end - start + 1, clamped at 0. For example, start 2 and end 4 give 3
            // cells. There is no bounds check here, so Array.Copy throws if the range runs past
            // the row array. A row with no array returns all defaults.
            var result = new T[Math.Max(0, end - start + 1)];
            if (m_rows.TryGetValue(rowIndex, out var values)) Array.Copy(values, start, result, 0, result.Length);
            return result;
        }

        public MatrixplanRow<TRow, TCol, T> GetRow(TRow row)
        {
            if (!ContainsRow(row, out var r)) throw new ArgumentException($"The matrix has no row '{row}'.", nameof(row));
            return new MatrixplanRow<TRow, TCol, T>(this, r);
        }

        /// <summary>The rows in order.</summary>
        public IEnumerable<MatrixplanRow<TRow, TCol, T>> Rows
        {
            get
            {
                // Views are created lazily, one per step, each holding only the plan and a row
                // index.
                for (var r = 0; r < NumRows; r++) yield return new MatrixplanRow<TRow, TCol, T>(this, r);
            }
        }

        public MatrixplanRow<TRow, TCol, T> GetRowByIndex(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= NumRows) throw new ArgumentOutOfRangeException(nameof(rowIndex));
            return new MatrixplanRow<TRow, TCol, T>(this, rowIndex);
        }

        public MatrixplanColumn<TRow, TCol, T> GetColumnByIndex(int colIndex)
        {
            if (colIndex < 0 || colIndex >= NumColumns) throw new ArgumentOutOfRangeException(nameof(colIndex));
            return new MatrixplanColumn<TRow, TCol, T>(this, colIndex);
        }

        public MatrixplanColumn<TRow, TCol, T> GetColumn(TCol column)
        {
            if (!ContainsColumn(column, out var c)) throw new ArgumentException($"The matrix has no column '{column}'.", nameof(column));
            return new MatrixplanColumn<TRow, TCol, T>(this, c);
        }
    }
}
