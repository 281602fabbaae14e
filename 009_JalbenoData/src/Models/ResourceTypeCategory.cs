/*
 * Groups resource types under a name and sort order; CategoryId is a separate byte code, distinct
 * from the ResourceTypeCategoryId key.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceTypeCategory
{
    public int ResourceTypeCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public byte CategoryId { get; set; }

    public short Sort { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual ICollection<ResourceType> ResourceTypes { get; set; } = new List<ResourceType>();
}
