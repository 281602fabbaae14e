/*
 * Names a set of production items over an optional date range; StartDate and EndDate may each be
 * null, and ProductionSetItems starts as an empty list on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionSet
{
    public int ProductionSetId { get; set; }

    public string Name { get; set; } = null!;

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ProductionSetItem> ProductionSetItems { get; set; } = new List<ProductionSetItem>();
}
