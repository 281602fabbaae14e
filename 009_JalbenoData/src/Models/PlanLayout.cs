using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Ties one row to an OwnerGroup and a Template by required int ids, each paired with a navigation
/// property, plus Lm, Um, Lc and Uc.
/// </summary>
public class PlanLayout
{
    public int PlanLayoutId { get; set; }

    public int OwnerGroupId { get; set; }

    public int TemplateId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }

    public virtual Template Template { get; set; }
}
