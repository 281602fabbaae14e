/*
 * Like UserGroupMember, this joins two users: UserGroupId names the User acting as the group, and
 * UserId names the other user, both as required ints.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class UserManagedGroup
{
    public int UserManagedGroupId { get; set; }

    public int UserGroupId { get; set; }

    public int UserId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual User UserGroup { get; set; } = null!;

    public virtual User User { get; set; }
}
