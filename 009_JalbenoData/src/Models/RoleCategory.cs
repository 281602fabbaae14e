/*
 * Gives a role category a name, a points value and optional performance and rehearsal fee factors,
 * and lists the roles in it; a null factor is distinct from zero.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class RoleCategory
{
    public int RoleCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public double Points { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public double? PerformanceFeeFactor { get; set; }

    public double? RehearsalFeeFactor { get; set; }

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();
}
