/*
 * Ties one row to a Production and a BudgetItem by required int ids, and gathers eleven
 * collections of related rows such as contracts, budgets, orders and tours.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CostUnit
{
    public int CostUnitId { get; set; }

    /// <summary>
    /// Both ids are non-nullable ints, so an unset one reads as 0 rather than null.
    /// </summary>
    public int ProductionId { get; set; }

    public int BudgetItemId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production Production { get; set; }

    public virtual BudgetItem BudgetItem { get; set; }

    /// <summary>
    /// Every collection starts as an empty List, so a new CostUnit can be added to or looped over
    /// without a null check; the lists hold rows only once something fills or loads them.
    /// </summary>
    public virtual ICollection<ActivityDetail> ActivityDetails { get; set; } = new List<ActivityDetail>();

    public virtual ICollection<Bonus> Bonuses { get; set; } = new List<Bonus>();

    public virtual ICollection<BonusDutyRosterData> BonusDutyRosterDatas { get; set; } = new List<BonusDutyRosterData>();

    public virtual ICollection<Budget> Budgets { get; set; } = new List<Budget>();

    public virtual ICollection<CashCommandPos> CashCommandPoses { get; set; } = new List<CashCommandPos>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<ContractEngagement> ContractEngagements { get; set; } = new List<ContractEngagement>();

    public virtual ICollection<ContractType> ContractTypes { get; set; } = new List<ContractType>();

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();

    public virtual ICollection<Tour> Tours { get; set; } = new List<Tour>();

    public virtual ICollection<ToursCost> ToursCosts { get; set; } = new List<ToursCost>();
}
