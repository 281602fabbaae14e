/*
 * A matrix plan whose columns are the days of a period, so cells are addressed by row key and
 * date. The period is cut down to whole dates, the column keys are its days, and a date's column
 * index is its day offset from the period start, checked against the column count.
 */
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Matrix;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class Zeitplan<TRow, TCell> : Matrixplan<TRow, DateTime, TCell>
    {
        /// <summary>One row per key, one column per day of the period.</summary>
        public Zeitplan(Zeitraum period, IEnumerable<TRow> rows)
        {
            // Times of day are dropped, so a period from the first day at 14:00 to the third day
            // at 09:00 becomes the first to the third day.
            m_period = new Zeitraum(period.Start.Date, period.End.Date);
            AddRowKeys(rows);
        }

        public Zeitraum Period
        {
            get
            {
                return m_period;
            }
        }

        public override ICollection<DateTime> ColumnKeys
        {
            get
            {
                return m_period.Days.ToList();
            }
        }

        public override bool ContainsColumn(DateTime Date, out int colIndex)
        {
            // A date three days after the start gets index 3; dates before the start or at or past
            // NumColumns return false, yet colIndex still holds the computed offset.
            colIndex = Date.Date.Subtract(m_period.Start).Days;
            if (colIndex < 0 || colIndex >= NumColumns)
            {
                return false;
            }
            return true;
        }
        public override bool ContainsColumn(DateTime Date)
        {
            var result =  Date.Date.Subtract(m_period.Start).Days;
            if (result < 0 || result >= NumColumns)
            {
                return false;
            }
            return true;
        }

        public override DateTime GetColumnKeyByIndex(int colIndex)
        {
            // Reverses the column index: 0 is the start date; the index is not range-checked.
            return m_period.Start.AddDays(colIndex);
        }

        //--- member

        private Zeitraum m_period;
    }
}
