using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.CostManagement
{
    /// <summary>Selects orders; every criterion given narrows the selection.</summary>
    public class OrderFilter : ts_DataFilter
    {
        /// <summary>Orders booked on one of these budgets.</summary>
        public IEnumerable<ts_DataBudget> Budgets { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Budgets != null) q.In("BudgetId", Budgets.Where(n => n != null).Select(n => n.BudgetId));
        }
    }
}
