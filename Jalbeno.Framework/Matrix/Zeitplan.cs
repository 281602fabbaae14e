using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Matrix
{
    /// <summary>
    /// A matrix whose columns are the days of a period: a column key is a date (its time is
    /// ignored), its index the number of days since the period start.
    /// </summary>
    public class Zeitplan<TRow, TCell> : Matrixplan<TRow, DateTime, TCell>
    {
        private readonly Zeitraum m_period;

        public Zeitplan(Zeitraum period, IEnumerable<TRow> rowKeys)
        {
            m_period = new Zeitraum(period.Start.Date, period.End.Date);
            AddRowKeys(rowKeys);
        }

        public Zeitraum Period => m_period;

        public override ICollection<DateTime> ColumnKeys => m_period.Days.ToList();

        public override int NumColumns => m_period.NumDays;

        public override bool ContainsColumn(DateTime date, out int colIndex)
        {
            colIndex = (date.Date - m_period.Start).Days;
            return colIndex >= 0 && colIndex < NumColumns;
        }

        public override bool ContainsColumn(DateTime date) => ContainsColumn(date, out _);

        public override DateTime GetColumnKeyByIndex(int colIndex) => m_period.Start.AddDays(colIndex);
    }
}
