/*
 * Cost center identified by CostCenterNo, with a description, a note, a closed flag, a Module, a
 * UsedInProgramFunctions value, an optional person in charge and an optional bookable date window.
 * ParentCostCenterId allows a parent link, though no parent navigation is declared here. Its
 * collections reach budgets, blocked budget items, cash command positions, contracts, owner
 * groups, cost plan positions, departments, order validation types and orders.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CostCenter
{
    public int CostCenterId { get; set; }

    public string CostCenterNo { get; set; } = null!;

    public string CostCenterDescription { get; set; } = null!;

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public int? ParentCostCenterId { get; set; }

    public string CostCenterNote { get; set; }

    public bool IsClosed { get; set; }

    public int UsedInProgramFunctions { get; set; }

    public int? PersonInChargeId { get; set; }

    public int Module { get; set; }

    /// <summary>
    /// Both window ends are nullable DateOnly values, so a cost center may have no lower or upper
    /// bookable limit.
    /// </summary>
    public DateOnly? BookableFrom { get; set; }

    public DateOnly? BookableTo { get; set; }

    public virtual ICollection<BlockedBudgetItem> BlockedBudgetItems { get; set; } = new List<BlockedBudgetItem>();

    public virtual ICollection<Budget> Budgets { get; set; } = new List<Budget>();

    public virtual ICollection<CashCommandPos> CashCommandPos { get; set; } = new List<CashCommandPos>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<CostCenterOwnerGroup> CostCenterOwnerGroups { get; set; } = new List<CostCenterOwnerGroup>();

    public virtual ICollection<CostPlanPosition> CostPlanPositions { get; set; } = new List<CostPlanPosition>();

    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();

    public virtual ICollection<OrderValidationType> OrderValidationTypes { get; set; } = new List<OrderValidationType>();

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();
}
