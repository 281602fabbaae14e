/*
 * Converts a table's column widths from millimetres to points once, when the object is built,
 * rounding each to the nearest 0.05 pt. It then answers width queries for a cell that starts at a
 * given column and spans one or more columns by adding up the stored values.
 */
using System;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    public class AsposeColumnWidthCalculator
    {
        /// <summary>
        /// Holds one entry per table column, in column order, and does not change after the
        /// constructor runs.
        /// </summary>
        private readonly double[] m_columnWidths;

        public AsposeColumnWidthCalculator(TableElement tableElement)
        {
            m_columnWidths = CalculateAsposeColumnWidths(tableElement);
        }

        private double[] CalculateAsposeColumnWidths(TableElement tableElement)
        {
            double[] result = new double[tableElement.Cols.Count];

            for (int i = 0; i < tableElement.Cols.Count; i++)
            {
                result[i] = CalculateAsposeColumnWidth(tableElement.Cols[i].ColWidth);
            }

            return result;
        }

        public double GetCellWidth(int index, int colSpan = 1)
        {
            if (index < 0 || index >= m_columnWidths.Length)
            {
                throw new ArgumentOutOfRangeException("index", string.Format("{0} is out of range. valid values are from 0 up to {1}", index, (m_columnWidths.Length - 1)));
            }

            // colSpan must be at least 1, and the span must end inside the table. For example,
            // with 4 columns and index 2, colSpan may only be 1 or 2.
            if (colSpan <= 0 || index + colSpan > m_columnWidths.Length)
            {
                throw new ArgumentOutOfRangeException("colSpan", string.Format("{0} is out of range. for an index of {1} valid values are from 1 up to {2}.", colSpan, index, (m_columnWidths.Length - index)));
            }

            double totalWidth = 0;
            // Example: with widths {28.35, 56.7, 14.2}, index 1 and colSpan 2 give 56.7 + 14.2 =
            // 70.9.
            for (int i = index; i < index + colSpan; i++)
            {
                totalWidth += m_columnWidths[i];
            }
            return totalWidth;
        }

        private double CalculateAsposeColumnWidth(double colWidth)
        {
            // Multiplying by 20, rounding to a whole number and dividing by 20 snaps the width to
            // steps of 0.05 pt. For example, a converted 28.3465 pt becomes 566.93, then 567, then
            // 28.35.
            var breite = (int) Math.Round(ts_Convert.MillimetersToPoint(colWidth) * 20) / (double) 20;
            return breite;
        }
    }
}
