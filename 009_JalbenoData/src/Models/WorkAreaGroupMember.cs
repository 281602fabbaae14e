/*
 * Pairs a role type with a work area through two required ids and navigations; WorkArea starts as
 * null!, while RoleType starts at its default null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class WorkAreaGroupMember
{
    public int WorkAreaGroupMemberId { get; set; }

    public int RoleTypeId { get; set; }

    public int WorkAreaId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual RoleType RoleType { get; set; }

    public virtual WorkArea WorkArea { get; set; } = null!;
}
