/*
 * Describes one kind of production cost as a plain data record: a name, two numeric flags, an
 * optional link to a general CostType, and the activity, production and tour cost rows that refer
 * to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionCostType
{
    public int ProductionCostTypeId { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// A byte, not a bool, so code reading it compares its value as a number.
    /// </summary>
    public byte IsProPerformance { get; set; }

    public short IsIncome { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Zuordnung des Produktionskosten zu einer allgemeinen Kostenstelle, die systeminterne Verwendung haben kann
    /// </summary>
    public int? CostTypeId { get; set; }

    public virtual ICollection<ActivityCost> ActivityCosts { get; set; } = new List<ActivityCost>();

    public virtual CostType? CostType { get; set; }

    public virtual ICollection<ProductionCost> ProductionCosts { get; set; } = new List<ProductionCost>();

    public virtual ICollection<ToursCost> ToursCosts { get; set; } = new List<ToursCost>();
}
