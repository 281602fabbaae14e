using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Node of a budget item tree; children are listed in InverseParentBudgetItem.
/// </summary>
public class BudgetItem
{
    public int BudgetItemId { get; set; }

    /// <summary>
    /// Null marks a root item; nothing here prevents a cycle through the parent chain.
    /// </summary>
    public int? ParentBudgetItemId { get; set; }

    public string? BudgetItemNo { get; set; }

    /// <summary>
    /// meaning the title of the item (Budgetposition)
    /// </summary>
    public string? BudgetItemDescription { get; set; }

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

    /// <summary>
    /// islevel indepentent
    /// </summary>
    public int UsedInProgramFunctions { get; set; }

    public string? AccountGroup { get; set; }

    public int? CostTypeId { get; set; }

    public int Module { get; set; }

    public string? ChapterNumber { get; set; }

    /// <summary>
    /// Both booking bounds are optional; a missing bound leaves that side open.
    /// </summary>
    public DateOnly? BookableFrom { get; set; }

    public DateOnly? BookableTo { get; set; }

    /// <summary>
    /// meaning the title of the item (Budgetposition)
    /// </summary>
    public string? BudgetItemDescriptionEn { get; set; }

    /// <summary>
    /// Determines whether or not a budget item is an income
    /// </summary>
    public bool IsIncome { get; set; }

    public virtual ICollection<ActivityDetail> ActivityDetails { get; set; } = new List<ActivityDetail>();

    public virtual ICollection<BlockedBudgetItem> BlockedBudgetItems { get; set; } = new List<BlockedBudgetItem>();

    public virtual ICollection<Budget> Budgets { get; set; } = new List<Budget>();

    public virtual ICollection<CashCommandPos> CashCommandPos { get; set; } = new List<CashCommandPos>();

    public virtual ICollection<CastBonu> CastBonus { get; set; } = new List<CastBonu>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<CostPlanPosition> CostPlanPositions { get; set; } = new List<CostPlanPosition>();

    public virtual ICollection<CostUnit> CostUnits { get; set; } = new List<CostUnit>();

    /// <summary>
    /// Children of this item; a row with children is referenced by their ParentBudgetItemId.
    /// </summary>
    public virtual ICollection<BudgetItem> InverseParentBudgetItem { get; set; } = new List<BudgetItem>();

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();

    public virtual CostType? CostType { get; set; }

    public virtual BudgetItem? ParentBudgetItem { get; set; }

    /// <summary>
    /// Many rows point here, so changing an item affects details, budgets, contracts and payment
    /// lines at once.
    /// </summary>
    public virtual ICollection<Tour> Tours { get; set; } = new List<Tour>();
}
