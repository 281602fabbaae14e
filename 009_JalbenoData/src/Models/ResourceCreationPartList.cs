/*
 * Connects an order, a person and a resource through three required int ids, each with its
 * navigation property; only Resource carries the null! initializer.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceCreationPartList
{
    public int ResourceCreationPartListId { get; set; }

    public int OrderId { get; set; }

    public int PersonId { get; set; }

    public int ResourceId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Order Order { get; set; }

    public virtual Person Person { get; set; }

    public virtual Resource Resource { get; set; } = null!;
}
