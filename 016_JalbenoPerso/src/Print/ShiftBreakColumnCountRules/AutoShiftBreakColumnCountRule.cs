/*
 * Computes how many unpaid and paid break columns to print. It scans each shift model's actual
 * shift and counts unpaid and paid breaks across all of that shift's work blocks. It keeps the
 * largest count of each kind over all models, then clamps each maximum into optional bounds. The
 * bounds are fixed at construction, and a null bound leaves that side open.
 */
using System.Collections.Generic;
using Jalbeno.Perso.Management;

namespace Jalbeno.Perso.Print.ShiftBreakColumnCountRules
{
    public class AutoShiftBreakColumnCountRule : IShiftBreakColumnCountRule
    {
        /// <summary>
        /// Null means no bound on that side; the lower bound is applied before the upper one, so if
        /// lower exceeds upper the upper wins.
        /// </summary>
        private readonly int? m_lowerBoundUnpaid;
        private readonly int? m_upperBoundUnpaid;
        private readonly int? m_lowerBoundPaid;
        private readonly int? m_upperBoundPaid;

        public AutoShiftBreakColumnCountRule(int? lowerBoundUnpaid, int? upperBoundUnpaid, int? lowerBoundPaid, int? upperBoundPaid)
        {
            this.m_lowerBoundUnpaid = lowerBoundUnpaid;
            this.m_upperBoundUnpaid = upperBoundUnpaid;
            this.m_lowerBoundPaid = lowerBoundPaid;
            this.m_upperBoundPaid = upperBoundPaid;
        }

        public (int UnpaidBreaks, int PaidBreaks) GetColumnCount(IReadOnlyList<ShiftModel> shiftModels)
        {
            int max = 0;
            int maxPaid = 0;
            foreach (ShiftModel shiftModel in shiftModels)
            {
                // Models without an actual shift add nothing, so an empty list, or one with no
                // actual shifts, gives (0, 0) before the bounds are applied.
                if (shiftModel.ActualShift != null)
                {
                    int count = 0;
                    int countPaid = 0;
                    foreach (var block in shiftModel.ActualShift.GetWorkBlocks())
                    {
                        foreach (var b in block.Breaks)
                        {
                            if (b.IsPaidBreak)
                                countPaid++;
                            else
                                count++;
                        }
                    }
                    // Totals are per shift, not per block: two blocks with one unpaid break each
                    // count as 2 for that shift.
                    if (maxPaid < countPaid)
                        maxPaid = countPaid;
                    if (max < count)
                        max = count;
                }
            }

            // Example: counts of 1 unpaid and 4 paid, with unpaid bounds 2 to 5 and paid bounds
            // null to 3, give (2, 3).
            if (m_lowerBoundUnpaid.HasValue && max < m_lowerBoundUnpaid.Value)
                max = m_lowerBoundUnpaid.Value;
            if (m_upperBoundUnpaid.HasValue && max > m_upperBoundUnpaid.Value)
                max = m_upperBoundUnpaid.Value;

            if (m_lowerBoundPaid.HasValue && maxPaid < m_lowerBoundPaid.Value)
                maxPaid = m_lowerBoundPaid.Value;
            if (m_upperBoundPaid.HasValue && maxPaid > m_upperBoundPaid.Value)
                maxPaid = m_upperBoundPaid.Value;

            return (max, maxPaid);
        }

        public bool CountsShiftModels => true;
    }
}
