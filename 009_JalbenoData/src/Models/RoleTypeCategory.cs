/*
 * Groups role types under a name and optional code; the byte RoleTypeCategory1 holds a separate
 * category value beside the RoleTypeCategoryId key.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class RoleTypeCategory
{
    public int RoleTypeCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public byte RoleTypeCategory1 { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<RoleType> RoleTypes { get; set; } = new List<RoleType>();
}
