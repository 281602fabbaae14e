/*
 * Holds one budget figure alongside three separate lists of description/value entries, tied to a
 * cost center, cost unit and budget period. Read-only totals recompute a sum over their list on
 * each read, and the available amount is derived from those sums.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;

namespace Jalbeno.Contract.Budget
{
    public class BudgetContract
    {
        public string Description { get; set; }
        public double Value { get; set; }
    }

    public class BudgetModel
    {
        /// <summary>
        /// The lists are created here and have private setters, so callers fill them in place
        /// rather than replacing them.
        /// </summary>
        public BudgetModel()
        {
            Items = new List<BudgetContract>();
            RequestedItems = new List<BudgetContract>();
            FictivItems = new List<BudgetContract>();
        }

        public BudgetContract NewContract { get; set; }
        public IList<BudgetContract> Items { get; private set; }

        public IList<BudgetContract> RequestedItems { get; private set; }

        /// <summary>
        /// Вписанные суммы
        /// </summary>
        public IList<BudgetContract> FictivItems { get; private set; }
        public ts_DataCostCenter CostCenter { get; set; }
        public ts_DataCostUnit CostUnit { get; set; }
        public ts_DataBudgetPeriod BudgetPeriod { get; set; }
        public double Budget { get; set; }

        public double AvailableBudget
        {
            // Only Items is deducted, not requested or fictive entries. For example, a Budget of
            // 1000 with Items of 300 and 200 gives 500, and the result goes negative if Items
            // exceed Budget.
            get { return Budget - TotalItems; }
        }

        public double TotalItems
        {
            // An empty list sums to 0, so a fresh model's AvailableBudget equals Budget.
            get { return Items.Sum((n) => n.Value); }
        }

        public double TotalFictiveItems
        {
            get { return FictivItems.Sum((n) => n.Value); }
        }

        public double TotalRequestedItems
        {
            get { return RequestedItems.Sum((n) => n.Value); }
        }
    }
}
