/*
 * Ties a production to a contract engagement and a production cost type, each through a required
 * int id kept next to its navigation property.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionCost
{
    public int ProductionCostId { get; set; }

    public int ProductionId { get; set; }

    public int ContractEngagementId { get; set; }

    public int ProductionCostTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Declared non-nullable but set to null!, so it stays null until it is assigned or loaded.
    /// </summary>
    public virtual Production Production { get; set; } = null!;

    public virtual ContractEngagement ContractEngagement { get; set; }

    public virtual ProductionCostType ProductionCostType { get; set; }
}
