/*
 * Holds the positions for one cost unit, cost center and currency, and caches two totals: the sum
 * over all positions and the sum over transfer positions only. Each total is computed on its first
 * read and reused until Positions is assigned again. Changing the list in place does not reset the
 * cached totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Payment
{
    public class CostUnitGroup
    {
        private bool m_sumIsOutOfDate = true;
        private bool m_transferSumIsOutOfDate = true;
        private double m_sum;
        private double m_transferSum;
        private IList<ICashCommandPosition> m_positions;

        public IList<ICashCommandPosition> Positions
        {
            get { return m_positions; }
            set
            {
                m_positions = value;
                // Clearing both flags here is the only way the class invalidates its cached
                // totals.
                m_sumIsOutOfDate = true;
                m_transferSumIsOutOfDate = true;
            }
        }

        public double Sum
        {
            get
            {
                if (m_sumIsOutOfDate)
                {
                    m_sum = GetSum();
                    m_sumIsOutOfDate = false;
                }

                return m_sum;
            }
        }

        public ts_DataCostUnit CostUnit { get; set; }
        public ts_DataCostCenter CostCenter { get; set; }

        public double TransferSum
        {
            get
            {
                if (m_transferSumIsOutOfDate)
                {
                    m_transferSum = GetTransferSum();
                    m_transferSumIsOutOfDate = false;
                }

                return m_transferSum;
            }
        }


        [CanBeNull]
        public ts_DataCurrency Currency { get; set; }


        private double GetSum()
        {
            if (m_positions == null) return 0;

            // Each position's CashValue times Quantity is rounded to two places before summing,
            // using Math.Round's default to-even midpoint rule, so 0.125 becomes 0.12. A null list
            // sums to 0.
            return m_positions.Sum(p => Math.Round((double)(p.CashValue * p.Quantity),2));
        }

        private double GetTransferSum()
        {
            // Applies the same per-position rounding as GetSum, restricted to positions whose
            // PaymentType is Transfer.
            return m_positions == null
                ? 0
                : m_positions.Where(n => n.PaymentType == PaymentType.Transfer)
                    .Sum(p => Math.Round(p.CashValue * p.Quantity, 2));
        }
    }
}
