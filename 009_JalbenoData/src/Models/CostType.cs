/*
 * Describes a cost type by name, integer category and export code, with an optional bookable date
 * window, and lists the budget items, budgets and production cost types tied to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CostType
{
    public int CostTypeId { get; set; }

    public string Name { get; set; }

    public int CostTypeCategory { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    /// <summary>
    /// Nullable, so a cost type can leave this unset instead of choosing true or false.
    /// </summary>
    public bool? IsCostUnitRequired { get; set; }

    public string ExportCode { get; set; }

    /// <summary>
    /// Both ends are DateOnly?, so either side of the window may be missing.
    /// </summary>
    public DateOnly? BookableFrom { get; set; }

    public DateOnly? BookableTo { get; set; }

    public virtual ICollection<BudgetItem> BudgetItems { get; set; } = new List<BudgetItem>();

    public virtual ICollection<Budget> Budgets { get; set; } = new List<Budget>();

    public virtual ICollection<ProductionCostType> ProductionCostTypes { get; set; } = new List<ProductionCostType>();
}
