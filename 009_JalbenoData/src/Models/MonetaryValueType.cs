using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Kind of a monetary value of a resource object (purchase price, replacement value, ...).
/// </summary>
public class MonetaryValueType
{
    public int MonetaryValueTypeId { get; set; }

    public string? Name { get; set; }

    public short? Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ResourceObjectMonetaryValue> ResourceObjectMonetaryValues { get; set; } = new List<ResourceObjectMonetaryValue>();
}
