/*
 * Links a role to a resource container through two required ids and their navigations; this type
 * refers to no Scene type.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class RolesScene
{
    public int RolesSceneId { get; set; }

    public int ResourceContainerId { get; set; }

    public int RoleId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ResourceContainer ResourceContainer { get; set; }

    public virtual Role Role { get; set; } = null!;
}
