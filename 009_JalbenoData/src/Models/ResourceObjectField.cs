using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// A field that resource objects can hold a value for (ResourceObjectFieldData).
/// </summary>
public class ResourceObjectField
{
    public int ResourceObjectFieldId { get; set; }

    public string? Name { get; set; }

    public short? Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ResourceObjectFieldData> ResourceObjectFieldData { get; set; } = new List<ResourceObjectFieldData>();
}
