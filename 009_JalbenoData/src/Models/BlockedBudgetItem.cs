/*
 * Blocks a budget item for one cost center in one budget period. All three foreign keys are
 * required ints, so each row names exactly one of each.
 */
using System;


namespace Jalbeno.Data.Models;

public class BlockedBudgetItem
{
    public int BlockedBudgetItemId { get; set; }

    public int BudgetItemId { get; set; }

    public int CostCenterId { get; set; }

    public int BudgetPeriodId { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual BudgetItem BudgetItem { get; set; }

    public virtual BudgetPeriod BudgetPeriod { get; set; }

    public virtual CostCenter CostCenter { get; set; }
}
