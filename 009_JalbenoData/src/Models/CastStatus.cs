/*
 * Status that casts can carry, with short and full names, a numeric CastStatusTyp, a Sort
 * position, an optional ForeColor and a default secret state. Owner groups also reference it
 * through OwnerGroups.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CastStatus
{
    public int CastStatusId { get; set; }

    public int CastStatusTyp { get; set; }

    public string NameShort { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public int Sort { get; set; }

    public int? ForeColor { get; set; }

    public bool DefaultSecretState { get; set; }

    public virtual ICollection<Cast> Casts { get; set; } = new List<Cast>();

    public virtual ICollection<OwnerGroup> OwnerGroups { get; set; } = new List<OwnerGroup>();
}
