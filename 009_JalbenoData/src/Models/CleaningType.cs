/*
 * Named kind of cleaning with an optional note and GroupingMark. It links to the cleanings of this
 * kind and to its CleaningCost price rows.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CleaningType
{
    public int CleaningTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string Note { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string GroupingMark { get; set; }

    public virtual ICollection<CleaningCost> CleaningCosts { get; set; } = new List<CleaningCost>();

    public virtual ICollection<Cleaning> Cleanings { get; set; } = new List<Cleaning>();
}
