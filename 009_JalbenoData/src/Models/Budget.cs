using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Budget amount for a cost centre, cost type and budget period, optionally narrowed to a cost unit
/// or budget item.
/// </summary>
public class Budget
{
    public int BudgetId { get; set; }

    public int? CostUnitId { get; set; }

    public int CostCenterId { get; set; }

    /// <summary>
    /// real spended value (maybe already releafed &amp; conumed)
    /// </summary>
    public double BudgetValue { get; set; }

    /// <summary>
    /// please add comments for user in this field
    /// </summary>
    public string? Note { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    public int? BudgetItemId { get; set; }

    public int CostTypeId { get; set; }

    /// <summary>
    /// Kept apart from BudgetValue; totals including the reserve have to add it themselves.
    /// </summary>
    public double ReserveBudgetValue { get; set; }

    /// <summary>
    /// Inactive budgets stay stored so orders linked to them keep their reference.
    /// </summary>
    public bool IsInactive { get; set; }

    public int BudgetPeriodId { get; set; }

    /// <summary>
    /// Stored separately from CostUnitId; the flag and the key can disagree.
    /// </summary>
    public bool IsCostUnitBudget { get; set; }

    /// <summary>
    /// value that is one of the offical (Hypotesen) reason: Hypothesis 1, Hypothesis 2, Hypothesis 3, Hypothesis 4 or Hypothesis 5
    /// </summary>
    public decimal? BudgetHypotheses1 { get; set; }

    public decimal? BudgetHypotheses2 { get; set; }

    public decimal? BudgetHypotheses3 { get; set; }

    public decimal? BudgetHypotheses4 { get; set; }

    public decimal? BudgetHypotheses5 { get; set; }

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();

    public virtual BudgetItem? BudgetItem { get; set; }

    public virtual BudgetPeriod BudgetPeriod { get; set; } = null!;

    public virtual CostCenter CostCenter { get; set; } = null!;

    public virtual CostType CostType { get; set; } = null!;

    public virtual CostUnit? CostUnit { get; set; }
}
