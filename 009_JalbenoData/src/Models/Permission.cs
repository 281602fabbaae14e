using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// One right of a user in a permission area for an owner group; OptionsFlag holds the area's flags.
/// </summary>
public class Permission
{
    public int PermissionId { get; set; }

    public int UserId { get; set; }

    public int OwnerGroupId { get; set; }

    public int PermissionArea { get; set; }

    public bool HasWritePermission { get; set; }

    public int OptionsFlag { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual User User { get; set; } = null!;

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;
}
