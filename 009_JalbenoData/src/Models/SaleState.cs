/*
 * Defines a sale state with a required short name and optional Name and NameEn, and lists the
 * activity details in that state.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class SaleState
{
    public int SaleStateId { get; set; }

    public string ShortName { get; set; } = null!;

    public string? Name { get; set; }

    public string? NameEn { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ActivityDetail> ActivityDetails { get; set; } = new List<ActivityDetail>();
}
