/*
 * References two productions: Production through a required id, and ChildProduction through
 * ChildProductionId, which is int? and can be null for a row without a child.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionTimeFlow
{
    public int ProductionTimeFlowId { get; set; }

    public int? ChildProductionId { get; set; }

    public int ProductionId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production ChildProduction { get; set; } = null!;

    public virtual Production Production { get; set; }
}
