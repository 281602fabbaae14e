using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// A role of a production's cast that a role's season takes over from an earlier production (RoleSeason.SeasonRetroCastRole).
/// </summary>
public class ProductionCastRole
{
    public int ProductionCastRoleId { get; set; }

    public int ProductionId { get; set; }

    public string? Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production Production { get; set; } = null!;

    public virtual ICollection<RoleSeason> RoleSeasons { get; set; } = new List<RoleSeason>();
}
