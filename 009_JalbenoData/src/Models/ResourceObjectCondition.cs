/*
 * Names a condition value for resource objects, with a module number and optional short name, and
 * lists the resource objects that carry that condition.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceObjectCondition
{
    public int ResourceObjectConditionId { get; set; }

    public string Name { get; set; } = null!;

    public int Module { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public string? ShortName { get; set; }

    public virtual ICollection<ResourceObject> ResourceObjects { get; set; } = new List<ResourceObject>();
}
